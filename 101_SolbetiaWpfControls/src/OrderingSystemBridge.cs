/*
 * Provides two static entry points that each build a view model, show it in a modal window and
 * hand the outcome back to the caller. InvokeOrderingSystem passes every input to OrderingSystemVm
 * and shows the window unless bSilent is set. It then returns the view model's UploadList.
 * InvokeCcWImport picks a title by data type and shows the search window. Unless the search is
 * cancelled, it copies the trimmed id and the merge flag into its ref parameters.
 */
using System.Collections.Generic;
using System.Windows;
using Solbetia.WpfControls.Model.CCWOrderingSystem;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.ViewModels.CCWOrderingSystem;
using Solbetia.WpfControls.Views.CCWOrderingSystem;

namespace Solbetia.WpfControls
{
	public class OrderingSystemBridge
	{
		public static IEnumerable<ConfigSetData> InvokeOrderingSystem(
			string projectName,
			string projConnectionStr,
			string ccwBuildPriceIdAttrName,
			string ccwBuildPriceAccessKeyAttrName,
			string configSetIdAttrName,
			string configSetAccessKeyAttrName,
			Dictionary<string, string> configIdToName,
			Dictionary<string, string> configIdToAccessKey,
			List<string> configSetFilterList,
			string priceList,
			bool is2Tier,
			ShareConfigSetEvent configSetShareFunc,
			GetConfiSetUrlEvent configSetUrlFunc,
			bool bSilent,
			Dictionary<string, System.Tuple<VerifyStatusType, string>> dict,
			string logFolderPath,
			bool hasUploadFails,
			bool hasBeenCanceled,
			bool showRFWBanner)

		{
			OrderingSystemVm orderingSystemVm = new OrderingSystemVm(
				projConnectionStr,
				projectName,
				ccwBuildPriceIdAttrName,
				ccwBuildPriceAccessKeyAttrName,
				configSetIdAttrName,
				configSetAccessKeyAttrName,
				configIdToName,
				configIdToAccessKey,
				configSetFilterList,
				priceList,
				is2Tier,
				configSetShareFunc,
				configSetUrlFunc,
				dict,
				logFolderPath,
				hasUploadFails,
				hasBeenCanceled,
                showRFWBanner);
			// With bSilent true no window is shown, so the returned list is whatever the view
			// model holds after construction alone.
			if (!bSilent)
			{
				OrderingSystemWindow orderWindow = new OrderingSystemWindow(orderingSystemVm, Resource.IDS_ORDERING_SYSTEM_CAPTION);
				orderWindow.ShowDialog();
            }

			// No cancellation check is made here; the list is returned however the window was
			// closed.
			return orderingSystemVm.UploadList;

		}

		public static bool InvokeCcWImport(ImportDataType dataType, 
			Dictionary<string, int> modifiedDateList,
			DelegateSearchEvent searchEvent,
			bool bSupportMergeDiscount,
			ref string ccwId,
			ref bool toMergeDiscount)

		{
			// Any data type other than CcwEstimate gets the quote title.
			var title = dataType.Equals(ImportDataType.CcwEstimate)
				? Resource.IDS_IMPORT_CCW_ESTIMATE_TITLE
				: Resource.IDS_IMPORT_CCW_QUOTE_TITLE;

			OrderingSearchVm orderingSearchVm = new OrderingSearchVm(
				dataType,
				modifiedDateList,
				searchEvent,
				bSupportMergeDiscount);


			OrderingSearchWindow orderSearchWindow = new OrderingSearchWindow(
				orderingSearchVm, 
				title);

            orderSearchWindow.ShowDialog();

            // On cancel, ccwId and toMergeDiscount keep the values the caller passed in.
            if (orderingSearchVm.Cancelled)
				return false;

            // Leading and trailing whitespace is removed, so " 123 " becomes "123".
            ccwId = orderingSearchVm.CcwDataId.Trim();
            toMergeDiscount = orderingSearchVm.ToMergeDiscount;

            return true;

		}

	}
}
