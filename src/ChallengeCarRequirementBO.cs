/// <summary>
/// Serializable row of prueba_car_requirement, pairing a requirement string with a pruebas count.
/// </summary>
[System.Serializable]
public class ChallengeCarRequirementBO {
	public string requirement;
	public int pruebas;
}
