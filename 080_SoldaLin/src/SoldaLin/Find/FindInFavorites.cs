/*
 * Favorites variant of the project/favorites find panel. It marks the query built by the base
 * class as a favorites search and opens the query builder for favorites from the advanced button.
 * It keeps its "find what" history in InFav.nqr under the user's roaming application data folder.
 * LoadSettings falls back to defaults when that file is missing or cannot be read, and
 * base.LoadSettings runs last on every path.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using JalreTix;
using SoldaLin;
using ZenviNo;
using MitaVel;

namespace SoldaLin.Find
{
	public partial class FindInFavorites : FindInProjectAndFavorites
	{
		public FindInFavorites()
		{
			this.InitializeComponent();
			// The designer file does not wire the advanced button, so its handler is attached here
			// after the controls exist.
			this.findAdvancedButtonsCtrl1.AdvancedButton.Click += this.AdvancedButton_Click;
		}

		private void AdvancedButton_Click(object sender, EventArgs e)
		{
			var app = DxAPI.Application.ActiveApplication;
			app?.UpdateMainWindow();

			ElterixLogger.Instance.DefaultLogger.WriteDebug("Advanced button clicked");

			// A false result from the query builder is reported to the user as an invalid library.
			if (false == AdvancedFindForm.OpenQueryBuilder(FindType.FindInFavorites, true))
				MessageBox.Show(Resource.IDS_INVALID_LIB, "Find", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void FindInFavorites_Load(object sender, EventArgs e)
		{
			ElterixLogger.Instance.DefaultLogger.WriteDebug("Find in favorites load");
		} // end of FindInFavorites_Load

		#region Overrides

		public override QueryObject GetFindOptions()
		{
			QueryObject obj = base.GetFindOptions();

			obj.SearchType = Resource.IDS_SEARCH_TYPE_FAVORITES;

			return obj;
		}

		public override void SaveSettings(QueryObject obj)
		{
			XElement rootElem = this.SaveSettingsToXML(obj);

			// This folder must match the one LoadSettings reads. It is created first because the
			// save needs an existing directory, and each save overwrites the previous file.
			var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Solbetia\\DesignXpert\\Find Settings\\";
			if (!System.IO.Directory.Exists(path))
			{
				System.IO.Directory.CreateDirectory(path);
			}

			rootElem.Save(path + "InFav.nqr");
		} // end of SaveSettings

		public override void LoadSettings()
		{
			string filePath = (System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Solbetia\\DesignXpert\\Find Settings\\InFav.nqr");

			if (!System.IO.File.Exists(filePath))
			{
				ElterixLogger.Instance.DefaultLogger.WriteInfo(filePath + " Doesn't exist. Loading default settings");

				this.LoadDefaultSettings();
				base.LoadSettings();
				return;
			}

			// Set when loading throws or yields no root element, and both cases lead to the same
			// default path.
			bool bElementExits = false;

			XElement rootElem = null;
			try
			{
				rootElem = XElement.Load(filePath);

				if (rootElem == null)
				{
					bElementExits = true;
				}
			}
			catch (Exception ex)
			{
				ElterixLogger.Instance.DefaultLogger.WriteWarning(ex.Message);

				bElementExits = true;
			}

			if (bElementExits)
			{
				ElterixLogger.Instance.DefaultLogger.WriteWarning(filePath + " - Root element is missing. Loading default settings");
				this.LoadDefaultSettings();
				base.LoadSettings();
				return;
			}

			ElterixLogger.Instance.DefaultLogger.WriteInfo("Loading settings from: " + filePath);

			// The saved entries are appended before the base class finishes loading.
			this.LoadSettingsFromXML(rootElem);


			base.LoadSettings();

		} // end of LoadSettings

		#endregion

		public void SetVerticalCtrl()
		{
			base.SetVerticalCtrl(this.flowLayoutPanel1);
		}

		public void SetHorizontalCtrl()
		{
			base.SetHorizontalCtrl(this.flowLayoutPanel1);
		}

		private void FindInFavorites_HelpRequested_1(object sender, HelpEventArgs hlpevent)
		{
			// Help topic is chosen by the class name.
			DaldeTix.HelpManager.RunHelp(nameof(FindInFavorites));
		}
	}
}
