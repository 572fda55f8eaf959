/// <summary>
/// Holds every economy table as an array, and each DAO constructor pulls its tables from here. Some
/// DAOs keep whole arrays, while others read only element 0 of tables used as single rows: ads,
/// ads_player_purchaser, insignias_sc, diana_timers, pruebas_timer and tickets_por_prueba. Those
/// arrays must therefore be non-empty. prueba_car_requirement and pruebas_car_requirement are
/// distinct tables: the first holds challenge counts per type, and the second holds car weights.
/// </summary>
[System.Serializable]
public class EconomyBO {
	public CarPricesBO[] car_prices;
	public TrunkBO[] maletero;
	public TrunkStartTimerBO[] maletero_start_timer;
	public UpgradesBO[] upgrades;
	public InsigniasFactorBO[] insignias_sc;
	public BulleyesBO[] badges_tiers;
	public BulleyesEntrypointsChancesBO[] dianas_entrypoints_chances;
	public BulleyesRewardBO[] dianas_sc_reward;
	public BulleyesClusterBO[] diana_clusters;
	public BulleyesTimersBO[] diana_timers;
	public MissionsBO[] missions;
	public MissionsRewardsBO[] missions_rewards_per_cars;
	public SlotsBO[] slots;
	public GachaParametersBO[] gacha_parameters;
	public GachaRollsBO[] gacha_rolls;
	public GachaTiersBO[] gacha_tiers;
	public TicketsBO[] tickets;
	public ChallengeBO[] pruebas_rewards_1_time;
	public ChallengeBO[] pruebas_rewards_2_time;
	public ChallengeClusterBO[] pruebas_clusters;
	public ChallengeCarRequirementBO[] prueba_car_requirement;
	public ChallengeTimerBO[] pruebas_timer;
	public ChallengeCarWeightBO[] pruebas_car_requirement;
	public ChallengeTicketBO[] tickets_por_prueba;
	public SkipTimersBO[] skip_timers_with_blueprints;
	public BundleBO[] bundles;
	public BundleStarterBO[] starter_pack;
	public CarOfferDiscountBO[] car_prices_offers;
	public BundleCarOfferParamsBO[] bundle_offer_parameters;
	public RouletteBO[] ruleta;
	public RouletteTimerBO[] ruleta_timer;
	public HardCurrencyBO[] sc_item;
	public PhotoBO[] foto;
	public RewindBO[] rebobinado;
	public NotificationsBO[] notifications;
	public WorkshopBO[] vanity;
	public BillingPackBO[] iap;
	public AdsBO[] ads;
	public AdsPlayerBO[] ads_player;
	public AdsPlayerPurchaserB0[] ads_player_purchaser;
}
