using System;
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;

namespace VImportNIF
{
	// The Visio instance helpers VISREG calls.
	sealed partial class VISREG
	{
		/// <summary>-1 when a running Visio was got (COM: GetObject of visio.application), 0 when none runs.</summary>
		static short vaoGetGIO()
		{
			try
			{
				g_appVisio = (InvisibleApp)Interaction.GetObject(null, mVisConst.visApi);
				return -1;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>-1 when a new Visio (without a window) was started, 0 when it could not be.</summary>
		static short vaoCreateGIO()
		{
			try
			{
				g_appVisio = new InvisibleApp();
				return -1;
			}
			catch (Exception)
			{
				g_appVisio = null;
				return 0;
			}
		}

		/// <summary>-1 while the Visio held still answers, 0 when it is gone.</summary>
		static short vaoIsGIOValid()
		{
			try
			{
				return (short)(g_appVisio != null && g_appVisio.Version != "" ? -1 : 0);
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}
}
