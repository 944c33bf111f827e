/*
 * Converts native strings, string collections and device lists into managed objects, and passes
 * report requests on to a managed report generator. GenerateReport reads its native arguments,
 * fills managed collections through helper methods, and turns integer flags into booleans before
 * the call. The two device-list helpers walk native lists by position and append only the entries
 * that resolve to a managed device.
 */
using System;
using System.Collections.Generic;
using NXAPI;
using ElterixAPI;
using System.Runtime.InteropServices;

namespace DxAPI
{
    unsafe public partial class NreDXClrHelperImpl
    {
        /// <summary>
        /// Takes its inputs as pointers to native strings and collections, and turns the
        /// generator's boolean result into 1 on success or 0 otherwise, so native callers can test
        /// an int.
        /// </summary>
        unsafe
        public int GenerateReport(CString* templateName, CString* templateFolderName,
            CMapStringToString* cMap, CStringList* list, int bOpenIt, int bFormatPDF, CString* outputFileName)
        {
            // convert the unmanaged values to managed one from nreapi
            String name = Marshal.PtrToStringUni(templateName->GetRawData);
            String folderName = Marshal.PtrToStringUni(templateFolderName->GetRawData);
            String destinationFileName = Marshal.PtrToStringUni(outputFileName->GetRawData);

            Dictionary<string, string> dict = new Dictionary<string, string>();
            helGetManagedCStringMap(cMap, dict);
            List<string> reportList = new List<string>();
            helGetStringListManagedType(list, reportList);
            // Any nonzero flag counts as true, so a 2 selects PDF just as a 1 does.
            bool saveAsPdf = 0 != bFormatPDF;
            bool openIt = bOpenIt != 0;

            return ZenraFen.AsposeWrapper.GenerateReportSeparatedProcess(
                name
                , folderName
                , dict
                , reportList
                , openIt
                , saveAsPdf
                , destinationFileName
                ) ? 1 : 0;
            
        }

        unsafe
        public static void helGetStringArrayManagedType(CStringArray* srcArray, List<string> destList)
        {
            // The list is cleared first, so afterwards it holds only the array's items, in index
            // order from 0 to GetSize()-1.
            destList.Clear();
            for (int i = 0; i < srcArray->GetSize(); i++)
            {
                String item = Marshal.PtrToStringUni(srcArray->GetAt(i)->GetRawData);
                destList.Add(item);
            }
        }

        unsafe
        public static void helGetDeviceListManagedType(CBaseObjectPtrList* devList, List<NreAPI.Device> clrDevList)
        {
            // GetNext returns a pointer to the current element and moves pos forward; the loop
            // ends once pos becomes null after the last element.
            __POSITION* pos = devList->GetHeadPosition();
            while (pos != null)
            {
                NXIBaseObject* pObject = *devList->GetNext(&pos);
                // Null entries and objects that are not devices are skipped without notice; the
                // destination list is not cleared, so results are appended to whatever it already
                // holds.
                if (pObject != null && ((CObject*)pObject)->IsKindOf(NXIDevice.GetThisClass()) != 0)
                {
                    NreAPI.Device device = NreAPI.SelfManagedDevice.Generate((void*)pObject);
                    if (device != null)
                    {
                        clrDevList.Add(device);
                    }
                }
            }
        }

        unsafe
        public static void helGetDeviceListManagedType(CDeviceIdList* cppList, List<NreAPI.Device> clrDevList)
        {
            __POSITION* pos = cppList->GetHeadPosition();
            while (pos != null)
            {
                // Each id is looked up with GetDevice; ids that give null are dropped instead of
                // added.
                NreAPI.Device device = NreAPI.Device.GetDevice(*cppList->GetNext(&pos));
                if (device != null)
                {
                    clrDevList.Add(device);
                }
            }
        }
    }
}
