namespace ServiceContracts
{
	/// <summary>
	/// Names of the application configuration procedures and of the keys they read and write.
	/// </summary>
	internal static class Constants
	{
		public const string kNWDDBAppConfigGetName = "NWAppConfigGet";
		public const string kFENDETOAppConfigSetName = "NWAppConfigSet";
		public const string kDownLevelVersion = "DownLevelVersion";
		public const string kUpOneLevelVersion = "UpOneLevelVersion";
		public const string kModelMinorVersion = "ModelMinorVersion";
		public const string kModelMinorVersionValue = "1";
		public const string kModelMinorVersionUpgrading = "ModelMinorVersionUpgrading";
		public const string kFENDETOSlabtributeFilterKeyBase = "SlabtributeFilter";
	}
}
