	/// <summary>
	/// Holds a single version string constant, internal to this assembly.
	/// </summary>
	class CST
	{
		public const string Version = "2.0.8";
	}
