// Anything that advances with the internet clock; ManagerTime hands it the elapsed seconds.
public interface ITimeable
{
	void AddTime(double timeAmount);
}
