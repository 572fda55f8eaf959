/*
 * Maps a challenge to its leaderboard identifier through a static dictionary keyed by the
 * challenge type and ID joined with an underscore. Sixteen entries cover tiers 1 to 4 of Search,
 * Radar, Sprint and Gymkhana. The static constructor fills the table once, before the class is
 * first used.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilChallenge
{
    /// <summary>
    /// Leaderboard identifiers, one per mode and tier; these are the values GetLeaderBoardID
    /// returns.
    /// </summary>
    private const string leaderboard_bsqueda_t1 = "YOUR_LEADERBOARD_ID_SEARCH_1";

    private const string leaderboard_bsqueda_t2 = "YOUR_LEADERBOARD_ID_SEARCH_2";

    private const string leaderboard_bsqueda_t3 = "YOUR_LEADERBOARD_ID_SEARCH_3";

    private const string leaderboard_bsqueda_t4 = "YOUR_LEADERBOARD_ID_SEARCH_4";

    private const string leaderboard_radar_t1 = "YOUR_LEADERBOARD_ID_RADAR_1";

    private const string leaderboard_radar_t2 = "YOUR_LEADERBOARD_ID_RADAR_2";

    private const string leaderboard_radar_t3 = "YOUR_LEADERBOARD_ID_RADAR_3";

    private const string leaderboard_radar_t4 = "YOUR_LEADERBOARD_ID_RADAR_4";

    private const string leaderboard_sprint_t1 = "YOUR_LEADERBOARD_ID_SPRINT_1";

    private const string leaderboard_sprint_t2 = "YOUR_LEADERBOARD_ID_SPRINT_2";

    private const string leaderboard_sprint_t3 = "YOUR_LEADERBOARD_ID_SPRINT_3";

    private const string leaderboard_sprint_t4 = "YOUR_LEADERBOARD_ID_SPRINT_4";

    private const string leaderboard_gymkhana_t1 = "YOUR_LEADERBOARD_ID_GYMKHANA_1";

    private const string leaderboard_gymkhana_t2 = "YOUR_LEADERBOARD_ID_GYMKHANA_2";

    private const string leaderboard_gymkhana_t3 = "YOUR_LEADERBOARD_ID_GYMKHANA_3";

    private const string leaderboard_gymkhana_t4 = "YOUR_LEADERBOARD_ID_GYMKHANA_4";

    /// <summary>
    /// Lookup keys. Each must equal the string GetLeaderBoardID builds from a challenge: the type
    /// text, an underscore, then the ID.
    /// </summary>
    private const string id_bsqueda_t1 = "Search_1";

    private const string id_bsqueda_t2 = "Search_2";

    private const string id_bsqueda_t3 = "Search_3";

    private const string id_bsqueda_t4 = "Search_4";

    private const string id_radar_t1 = "Radar_1";

    private const string id_radar_t2 = "Radar_2";

    private const string id_radar_t3 = "Radar_3";

    private const string id_radar_t4 = "Radar_4";

    private const string id_sprint_t1 = "Sprint_1";

    private const string id_sprint_t2 = "Sprint_2";

    private const string id_sprint_t3 = "Sprint_3";

    private const string id_sprint_t4 = "Sprint_4";

    private const string id_gymkhana_t1 = "Gymkhana_1";

    private const string id_gymkhana_t2 = "Gymkhana_2";

    private const string id_gymkhana_t3 = "Gymkhana_3";

    private const string id_gymkhana_t4 = "Gymkhana_4";

    /// <summary>
    /// Filled once by the static constructor and only read afterwards.
    /// </summary>
    private static Dictionary<string, string> ledearboardsID;

    static UtilChallenge()
    {
        // Dictionary.Add throws ArgumentException on a duplicate key, so the sixteen ids must stay
        // distinct or the type fails to initialize.
        Dictionary<string, string> strs = new Dictionary<string, string>();
        strs.Add(id_bsqueda_t1, leaderboard_bsqueda_t1);
        strs.Add(id_bsqueda_t2, leaderboard_bsqueda_t2);
        strs.Add(id_bsqueda_t3, leaderboard_bsqueda_t3);
        strs.Add(id_bsqueda_t4, leaderboard_bsqueda_t4);
        strs.Add(id_radar_t1, leaderboard_radar_t1);
        strs.Add(id_radar_t2, leaderboard_radar_t2);
        strs.Add(id_radar_t3, leaderboard_radar_t3);
        strs.Add(id_radar_t4, leaderboard_radar_t4);
        strs.Add(id_sprint_t1, leaderboard_sprint_t1);
        strs.Add(id_sprint_t2, leaderboard_sprint_t2);
        strs.Add(id_sprint_t3, leaderboard_sprint_t3);
        strs.Add(id_sprint_t4, leaderboard_sprint_t4);
        strs.Add(id_gymkhana_t1, leaderboard_gymkhana_t1);
        strs.Add(id_gymkhana_t2, leaderboard_gymkhana_t2);
        strs.Add(id_gymkhana_t3, leaderboard_gymkhana_t3);
        strs.Add(id_gymkhana_t4, leaderboard_gymkhana_t4);
        UtilChallenge.ledearboardsID = strs;
    }

    public UtilChallenge()
    {
    }

    public static string GetLeaderBoardID(ChallengeInfo challenge)
    {
        // If challengeType converts to Sprint and challengeID is 3, the key is Sprint_3, which
        // maps to leaderboard_sprint_t3.
        string key = string.Concat(challenge.challengeType.ToString(), "_", challenge.challengeID);
        // The indexer throws KeyNotFoundException for a key not in the table, such as tier 5; no
        // fallback value is returned.
        return UtilChallenge.ledearboardsID[key];
    }
}
