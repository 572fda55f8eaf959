/*
 * Singleton that loads the economy configuration and holds one accessor object for each data
 * section. In Start it overwrites a fresh EconomyBO from economyJSONString with JsonUtility, then
 * builds every DAO from that same parsed object. The public DAO fields stay null until Start has
 * run, so any script that reads them earlier gets nothing.
 */
using UnityEngine;


public class EconomyManager : Singleton<EconomyManager>
{
	[HideInInspector]
	public HardCurrencyDAO hardCurrencyDAO;
	[HideInInspector]
	public BulleyesDAO bulleyesDAO;
	[HideInInspector]
	public CarDAO carDAO;
	[HideInInspector]
	public ChallengeDAO challengeDAO;
	[HideInInspector]
	public MissionDAO missionDAO;
	[HideInInspector]
	public GachaDAO gachaDAO;
	[HideInInspector]
	public TicketsDAO ticketsDAO;
	[HideInInspector]
	public BundleDAO bundleDAO;
	[HideInInspector]
	public CarDiscountOfferDAO carDiscountOfferDAO;
	[HideInInspector]
	public BundleOfferParamsDAO bundleOfferParamsDAO;
	[HideInInspector]
	public RouletteDAO rouletteDAO;
	[HideInInspector]
	public PhotoDAO photoDAO;
	[HideInInspector]
	public RewindDAO rewindDAO;
	[HideInInspector]
	public NotificationDAO notificationDAO;
	[HideInInspector]
	public WorkshopDAO workshopDAO;
	[HideInInspector]
	public BillingDAO billingDAO;
	[HideInInspector]
	public AdsDAO adsDAO;

	[SerializeField]
	private string economyJSONString;
	[SerializeField]
	private string passPhrase;

	/// <summary>
	/// Runs Init once, in Start rather than Awake.
	/// </summary>
	void Start()
	{
		Init();
	}

	private void Init()
	{
		// FromJsonOverwrite only sets the fields present in the JSON. Any section that is missing
		// keeps whatever the EconomyBO constructor gave it, and a DAO that indexes [0] into that
		// section can throw.
		EconomyBO economyData = new EconomyBO();
		JsonUtility.FromJsonOverwrite(DecodeData(), economyData);
		hardCurrencyDAO = new HardCurrencyDAO (economyData);
		bulleyesDAO = new BulleyesDAO (economyData);
		carDAO = new CarDAO (economyData);
		challengeDAO = new ChallengeDAO (economyData);
		missionDAO = new MissionDAO (economyData);
		gachaDAO = new GachaDAO (economyData);
		ticketsDAO = new TicketsDAO (economyData);
		bundleDAO = new BundleDAO (economyData);
		carDiscountOfferDAO = new CarDiscountOfferDAO (economyData);
		bundleOfferParamsDAO = new BundleOfferParamsDAO (economyData);
		rouletteDAO = new RouletteDAO (economyData);
		photoDAO = new PhotoDAO (economyData);
		rewindDAO = new RewindDAO (economyData);
		notificationDAO = new NotificationDAO (economyData);
		workshopDAO = new WorkshopDAO(economyData);
		billingDAO = new BillingDAO(economyData);
		adsDAO = new AdsDAO(economyData);
	}

	/// <summary>
	/// Returns the serialized string unchanged.
	/// </summary>
	private string DecodeData()
	{
		return economyJSONString;
	}
}
