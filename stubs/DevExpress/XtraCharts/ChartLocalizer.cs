// Stands in for DevExpress.XtraCharts.Localization.ChartLocalizer, the chart library's captions; 063's localizer only
// imports its namespace, so nothing of it is called.
namespace DevExpress.XtraCharts.Localization
{
    public static class ChartLocalizer
    {
    }
}
