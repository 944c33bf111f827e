/*
 * Declares a drawing target that is opened with bounds, receives rectangles, ellipses, paths and
 * text, and takes colors and line widths as strings.
 */
using com.soldetro.drawing.geometry;
using java.util;

public interface TSRenderingContext
{
    void init(TSConstRect bounds);
    void end();
    void startGroup();
    void endGroup();
    void drawRect(TSConstRect rect);
    void drawEllipse(TSConstRect rect);
    /// <summary>
    /// Points arrive in an untyped java.util.List.
    /// </summary>
    void drawOpenPath(List points);
    void drawClosedPath(List points);
    void drawText(string text, TSConstPoint center);
    void setFillColor(string color);
    void setLineColor(string color);
    void setLineWidth(string lineWidth);
    void setTextColor(string pageColor);
    void setFont(string font);
    void setFontSize(int size);
}
