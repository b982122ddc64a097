using System;
using System.IO;
using System.Security.Cryptography;
using Android.App;
using Android.Content;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Repository;
using MelreNex.US.Driver;
using MelreNex.US.Exceptions;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Exports the app's database for the depot, as a push message asks: a copy encrypted with the
	/// password that the message gives, sent to the server for the recipient it names.
	/// </summary>
	[Service(Exported = false)]
	[IntentFilter(new[] { AndroidConstants.ExportDBServiceIntent })]
	public class ExportDbService : IntentService
	{
		private const string Tag = "ExportDbService";

		public ExportDbService()
			: base("ExportDbService")
		{
		}

		protected override void OnHandleIntent(Intent intent)
		{
			var logger = Mvx.Resolve<ILogger>();
			var databasePath = Path.Combine(AppContext.GetData("MelreNex.DataFolder") as string ?? "appdata", DatabaseManager.DatabaseFileName);
			byte[] database;
			using (var file = new FileStream(databasePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var copy = new MemoryStream())
			{
				file.CopyTo(copy);
				database = copy.ToArray();
			}

			try
			{
				Mvx.Resolve<IWebServiceManager>().ExportDatabase(intent.GetStringExtra(AndroidConstants.GCMIntentExportDBEmailTo),
					Encrypt(database, intent.GetStringExtra(AndroidConstants.GCMIntentExportDBPassword)),
					intent.GetStringExtra(AndroidConstants.GCMIntentAction), false, Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId);
				logger.LogMessage("Database exported", LogLevel.Info, Tag);
			}
			catch (ExportDbException e)
			{
				logger.LogMessage("Database export failed: " + e.Message, LogLevel.Error, Tag);
			}
		}

		/// <summary>
		/// AES with a key made from the password and a random salt; the salt and the IV lead the
		/// result.
		/// </summary>
		private static byte[] Encrypt(byte[] data, string password)
		{
			var salt = RandomNumberGenerator.GetBytes(16);
			using (var aes = Aes.Create())
			using (var result = new MemoryStream())
			{
				aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
				result.Write(salt, 0, salt.Length);
				result.Write(aes.IV, 0, aes.IV.Length);
				var encrypted = aes.EncryptCbc(data, aes.IV);
				result.Write(encrypted, 0, encrypted.Length);
				return result.ToArray();
			}
		}
	}
}
