using System.Globalization;

namespace BrivaVia.Lantelin
{
	public static class Utils
	{
		/// <summary>
		/// Thousands separated: 30000 gives "30,000".
		/// </summary>
		public static string GetFormatedAmount(int amount)
		{
			return amount.ToString("N0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "1h 05m" from an hour up, "04:59" below. Negative values show as zero.
		/// </summary>
		public static string GetFormattedTime(int seconds)
		{
			if (seconds < 0)
			{
				seconds = 0;
			}
			if (seconds >= 3600)
			{
				return (seconds / 3600) + "h " + (seconds % 3600 / 60).ToString("00") + "m";
			}
			return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}

		/// <summary>
		/// "23:59:59". Negative values show as zero.
		/// </summary>
		public static string GetFormattedTime_Hours(int seconds)
		{
			if (seconds < 0)
			{
				seconds = 0;
			}
			return (seconds / 3600).ToString("00") + ":" + (seconds % 3600 / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}
	}
}
