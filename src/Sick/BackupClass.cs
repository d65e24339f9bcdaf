namespace Sick
{
	/// <summary>
	/// Counts what the user got, per master id, as a backup beside the item data.
	/// </summary>
	public static class BackupClass
	{
		public static void saveLayout(string master_id)
		{
			SaveWrapper.incrementInt(KeyDefine.BUCKUP_LAYOUT_COUNT_ID_ + master_id);
		}
	}
}
