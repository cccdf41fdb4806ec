namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs
{
	/// <summary>
	/// Handler numbers within each job category (Job.SubCategory); JobRunner maps (category,
	/// handler) to the handler class. The default system jobs use 1 (Purge).
	/// </summary>
	internal static class JobHandlers
	{
		public enum LogsHandlers { Purge = 1 }
		public enum ArchivesHandlers { Purge = 1 }
		public enum MetricsHandlers { Purge = 1 }
		public enum AppJobsgHandlers { Purge = 1 }
		public enum AppStateMachinesHandlers { Purge = 1 }
	}
}
