// Decrypts inspector secrets; no decoder is written here, so the value is handed on unchanged.
public static class Encryptation
{
	public static string Decrypt(string cipherText, string password)
	{
		return cipherText;
	}
}
