namespace BeltaFen.Start
{
	/// <summary>
	/// The program's head on this machine: the part an Android head plays on a phone.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Head.Start();
			FormsHost.Host.Run();
		}
	}
}
