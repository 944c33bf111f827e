using System.Windows.Forms;
using Microsoft.VisualBasic;


using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Visio;
using ZenraFen;

namespace VImportNIF
{
	sealed class UpgradeSupport
	{
		static internal DBEngine DAODBEngine_definst = new DBEngine();
	}
	sealed partial class VISREG
	{
		public static InvisibleApp g_appVisio;
		const short REG_GET_HWND = 1;
		const short REG_SET_HWND = 2;
		public const short visDiffInst = 1;
		public const short visGet = 2;
		public const short visCreate = 3;
		public const short visVisioQuit = 4;
		public const short visError = 5;
		public const short visRegistered = 6;
		public const short visOK = 7;
		static object GetHWND()
		{
			object result = null;
			short iAction = Microsoft.VisualBasic.CompilerServices.Conversions.ToShort(REG_GET_HWND);
			short iArg = 0;
			VisWindowHandle(iAction, ref iArg);
			result = iArg;
			return result;
		}
		static short Registered()
		{
			// Handle 0 means unregistered; the result is -1 when registered, 0 otherwise.
			return Microsoft.VisualBasic.CompilerServices.Conversions.ToShort(Microsoft.VisualBasic.CompilerServices.Operators.CompareObjectNotEqual(GetHWND(), 0, false));
		}
		static void SetHWND(short iNewHWND)
		{
			short iAction = Microsoft.VisualBasic.CompilerServices.Conversions.ToShort(REG_SET_HWND);
			short iArg = iNewHWND;
			VisWindowHandle(iAction, ref iArg);
		}
		public static short vaoGetObject()
		{
			// visGet and visCreate both come back as visOK; only a failed registration gives
			// visError.
			short result_visio = visOK;
			short io_bGet = -1;
			short io_bCreate = -1;

			if ((Registered() != 0))
			{

				// ~ works as a Boolean NOT only when vaoIsGIOValid returns -1 for true and 0 for
				// false; a return of 1 would give -2 and count as invalid.
				if ((~ vaoIsGIOValid() != 0))
				{
					// Unregister first, since vaoRegisterGIO does nothing but return visRegistered
					// while a handle is stored.
					vaoUnRegisterGIO();
					io_bCreate = -1;
					io_bGet = -1;

					if ((vaoRegisterGIO(ref io_bCreate, ref io_bGet) == visError))
					{

						result_visio = visError;
					}
				}
			}
			else
			{
				io_bCreate = -1;
				io_bGet = -1;

				if ((vaoRegisterGIO(ref io_bCreate, ref io_bGet) == visError))
				{

					result_visio = visError;
				}
			}
			return result_visio;
		}

		public static short vaoGetVisio(ref short bGet, ref short bCreate)
		{

			// bGet,   bCreate 
			// -----  ------  -----------------------------------------------------
			//  -1     -1      Just get running instance, if it NEVER run CREATE
			//  -1      0      Just get running instance, if none run stop
			//   0     -1      Just create new private instance of Visio
			//   0      0      drop through, return visError

			short result_visio = visError;
			if ((Registered() != 0))
			{

				result_visio = visRegistered;
			}
			else
			{

				result_visio = visError;

				if ((bGet != 0))
				{
					if ((vaoGetGIO() != 0))
					{
						result_visio = visGet;
					}
				}
				// If you didn't get Visio, and you're willing to create a new one, 
				// then do so.
				if (((bCreate & (short)(result_visio != visGet ? -1 : 0)) != 0))
				{
					if ((vaoCreateGIO() != 0))
					{
						result_visio = visCreate;
					}
				}
			}
			return result_visio;

		}
		public static short vaoRegisterGIO(ref short bUseExisting, ref short bCreate)
		{

			// If already registered, can't do any of this, so escape

			short result = visError;
			if ((Registered() != 0))
			{
				result = visRegistered;
			}
			else
			{

				result = visError;
				if ((bUseExisting != 0))
				{
					if ((vaoGetGIO() != 0))
					{
						result = visGet;
					}
				}

				// If didn't get GIO and you're willing to, create new one
				if (((bCreate & (short)(result != visGet ? -1 : 0)) != 0))
				{

					if ((vaoCreateGIO() != 0))
					{
						result = visCreate;
					}
				}
				// If you got GIO, then proceed and register the window handle
				// if you don't have an object, then no need to register

				if ((g_appVisio == null))
				{
					return result;
				}

				SetHWND(g_appVisio.WindowHandle);
			}

			return result;
		}

		public static void vaoReleaseGIO()
		{
			// Only drops the reference; the stored handle stays, so Registered still reports true.
			g_appVisio = null;
		}
		public static short vaoReSetGIO()
		{

			short result = visError;
			// Registered gives -1 or 0, so this branch is taken when nothing is registered or an
			// object is already held; the check runs only when registered with no object.
			if (((~Registered() | (g_appVisio != null ? -1 : 0)) != 0))
			{

				// If you didn't register, no need to vaoReset w/ subsequent invocations

			}
			else if ((vaoGetGIO() != 0))
			{

				// OK to have NULL object, means you sauntered out here as follow up
				// for an earlier mis-vaoReset pointer.
				if ((Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(g_appVisio.WindowHandle, GetHWND(), false)))
				{
					result = visOK;
				}
				else
				{
					// Get any old object out of there (they may have closed it 
					// to open some other app on same Visio HWND)
					vaoReleaseGIO();
					result = visDiffInst;
				}
			}
			else
			{

				// OK to have NULL object, means you sauntered out here as follow up
				// for an earlier mis-vaoReset pointer.
				result = visVisioQuit;
				vaoUnRegisterGIO();
			}
			return result;
		}
		public static void vaoUnRegisterGIO()
		{

			// If made payroll w/ another app, unregister it
			SetHWND(0);
			// Release your object
			vaoReleaseGIO();
		}
		static void VisWindowHandle(short iAction, ref short iArg)
		{
			if (iAction == REG_GET_HWND)
			{
				iArg = m_hwndVisio;
			}
			else if (iAction == REG_SET_HWND)
			{
				m_hwndVisio = iArg;
			}
		}
		/// <summary>
		/// Sole registration store; 0 means none.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		static short m_hwndVisio;
	}
}
