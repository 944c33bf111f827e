// The part names Excel's interop types by the type library's own namespace, Excel (as the older interop
// assembly did); the Excel interop the build takes (stubs/Excel) keeps them under Microsoft.Office.Interop.Excel.
global using Excel = Microsoft.Office.Interop.Excel;
