/*
 * Static application settings: folder paths under the user's Documents folder, plus a small user
 * model stored with protobuf. Each folder property rebuilds its path on every read and creates the
 * directory if it is missing, so simply reading one can create folders. Initialize must run before
 * Username, Password or Lang is used, because they go through `_appModel`, which stays null until
 * Load. Every setter writes the whole model back to config.pb straight away.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using fenrirex;

namespace GarraLia.Model
{
	public static class AppConfig
	{
		public static string SCENARIO_FOLDER
		{
			get
			{
				// A non-empty DYNAMIC_SCENARIO_FOLDER overrides the default and is returned
				// without checking that it exists or creating it.
				if (DYNAMIC_SCENARIO_FOLDER != "")
				{
					return DYNAMIC_SCENARIO_FOLDER;
				}
				// Paths are joined with "/", giving, for example, Documents + "/Cyrevio/Scenario".
				string ret = AppConfig.CYREVIO_FOLDER + "/Scenario";
				if (!Directory.Exists(ret))
				{
					Directory.CreateDirectory(ret);
				}
				return ret;
			}
		}
		public static string EDITOR_CONFIG_FOLDER
		{
			get
			{
				string ret = AppConfig.CYREVIO_FOLDER + "/Editor";
				if (!Directory.Exists(ret))
				{
					Directory.CreateDirectory(ret);
				}
				return ret;
			}
		}
		public static string EDITOR_UPLOAD_FOLDER
		{
			get
			{
				string ret = AppConfig.CYREVIO_FOLDER + "/EditorUploads";
				if (!Directory.Exists(ret))
				{
					Directory.CreateDirectory(ret);
				}
				return ret;
			}
		}
		public static string EDITOR_DOWNLOAD_FOLDER
		{
			get
			{
				string ret = AppConfig.CYREVIO_FOLDER + "/EditorDownloads";
				if (!Directory.Exists(ret))
				{
					Directory.CreateDirectory(ret);
				}
				return ret;
			}
		}
		public const string SCENARIO_EXTENSION = ".cyrevio";
		public const string SCENARIO_IMAGE_EXTENSION = ".png";
		public static string DOCUMENTS_FOLDER
		{
			get
			{
				// This uses the Personal special folder. If it is missing, an exception is thrown
				// instead of creating it, so every folder path above fails too.
				string ret = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if (!Directory.Exists(ret))
				{
					throw new Exception("Documents folder not found");
				}
				return ret;
			}
		}
		public static string CYREVIO_FOLDER
		{
			get
			{
				string ret = DOCUMENTS_FOLDER + "/Cyrevio";
				if (!Directory.Exists(ret))
				{
					Directory.CreateDirectory(ret);
				}
				return ret;
			}
		}
		public static string DYNAMIC_SCENARIO_FOLDER = "";
		public static string Username
		{
			get
			{
				return _appModel.username;
			}
			set
			{
				_appModel.username = value;
				Save();
			}
		}
		public static string Password
		{
			get
			{
				// The stored value is the Base64 text produced by EncryptString; DecryptString
				// turns it back into the plain password.
				return DecryptString(_appModel.password);
			}
			set
			{
				_appModel.password = EncryptString(value);
				Save();
			}
		}
		/// <summary>
		/// EncryptString and DecryptString must stay inverse to each other, because Password
		/// round-trips through them. The password is protected for the current user (DPAPI) and
		/// kept as Base64.
		/// </summary>
		public static string EncryptString(string input)
		{
			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(input), null, DataProtectionScope.CurrentUser));
		}
		public static string DecryptString(string input)
		{
			try
			{
				return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(input), null, DataProtectionScope.CurrentUser));
			}
			catch (Exception)
			{
				// A password saved in plain text before, or none at all, reads back as it stands.
				return input;
			}
		}
		public static string Lang
		{
			get
			{
				return _appModel.lang;
			}
			set
			{
				_appModel.lang = value;
				Save();
			}
		}

		private static ApplicationModel _appModel = null;
		public static void Initialize()
		{
			Load();
		}
		private static void Load()
		{
			// If the file is missing, a fresh model is used, and nothing is written until the
			// first setter runs.
			string filename = AppConfig.EDITOR_CONFIG_FOLDER + "/config.pb";
			if(!File.Exists(filename))
			{
				_appModel = new ApplicationModel();
				return;
			}
			using (var stream = File.OpenRead(filename))
			{
				_appModel = ProtoBuf.Serializer.Deserialize<ApplicationModel>(stream);
			}
		}
		private static void Save()
		{
			string filename = AppConfig.EDITOR_CONFIG_FOLDER + "/config.pb";
			// File.Create overwrites any existing config file in full.
			using (var stream = File.Create(filename))
			{
				ProtoBuf.Serializer.Serialize(stream, _appModel);
			}
		}
		private static string _applicationPath = string.Empty;
		public static String ApplicationPath
		{
			get
			{
				// An empty `_applicationPath` means the path has not been worked out yet; it is
				// computed once and then cached.
				if (_applicationPath == string.Empty) CheckApplicationPath();
				return _applicationPath;
			}
		}
		private static void CheckApplicationPath()
		{
			// A trailing "/" is added so callers can append a file name directly.
			_applicationPath = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath).DirectoryName + "/";
		}
	}
}
