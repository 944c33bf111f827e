/// <summary>
/// Default colour names, font family and font size for drawn graphs. "none" turns off a fill or
/// stroke, and the node colour refers to the gradient that the SVG context defines with the id
/// LinearGradient. The fields are public static and not readonly, so any code can reassign them.
/// </summary>
public class TSApplicationConstants
{
    public static string NONE_COLOR = "none";
    public static string DEFAULT_PAGE_COLOR = "lightgray";
    public static string DEFAULT_NODE_COLOR = "url(#LinearGradient)";
    public static string DEFAULT_NODE_LABEL_COLOR = "lightcyan";
    public static string DEFAULT_EDGE_LABEL_COLOR = "lightgoldenrodyellow";
    public static string DEFAULT_NODE_BORDER_COLOR = "black";
    public static string DEFAULT_EXPANDED_NODE_COLOR = "lavender";
    public static string DEFAULT_EXPANDED_NODE_BORDER_COLOR = "black";
    public static string DEFAULT_EXPANDED_NODE_BACKGROUND_COLOR = "beige";
    public static string DEFAULT_EDGE_COLOR = "black";
    public static string DEFAULT_CONNECTOR_COLOR = "blue";
    public static string DEFAULT_CONNECTOR_BORDER_COLOR = "black";
    public static string DEFAULT_FONT = "sans-serif";
    public static int DEFAULT_FONT_SIZE = 8;
}
