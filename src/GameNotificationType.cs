// Kind of item shown on the HUD's bottom notification channel.
public enum GameNotificationType
{
	ToolBox,
	Colectionable
}
