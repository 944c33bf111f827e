/*
 * Implements the rendering context by printing SVG 1.0 markup to a stream as each call arrives.
 * init writes the XML declaration, doctype, opening svg element and shared definitions; each draw
 * call prints one element; end closes the svg element. Fill, stroke, width, text colour, font and
 * size are mutable state read as each element is printed. Every y coordinate is negated on output,
 * flipping the model's upward axis to SVG's downward one, and doubles are formatted with the
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using com.soldetro.drawing.geometry;

public class TSSVGRenderingContext : TSRenderingContext
{
    private TSConstRect bounds;
    private java.io.PrintStream outputStream;
    private string encoding;
    /// <summary>
    /// TSRenderingManager never sets text colour, font or font size, so these starting values are
    /// what its text uses.
    /// </summary>
    private String fillColor = "blue";
    private String lineColor = "black";
    private String lineWidth = "1";
    private String textColor = "black";
    private String font = "sans-serif";
    private int fontSize = 6;

    public TSSVGRenderingContext(java.io.OutputStream outputStream, String encoding):base()
    {
        // Auto-flush is off. The same encoding is written into the XML declaration, so the
        // declared and actual byte encodings agree.
        this.outputStream = new java.io.PrintStream(outputStream, false, encoding);
        this.encoding = encoding;

    }

    public void init(TSConstRect bounds)
    {
        this.bounds = bounds;
        outputStream.println("<?xml version=\"1.0\" encoding=\"" + encoding + "\"?>");
        outputStream.println("<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 1.0//EN\" \"http://www.w3.org/TR/2001/REC-SVG-20010904/DTD/svg10.dtd\">");
        // The viewBox is left, negated top, width and height. Bounds with left 0, top 100, width
        // 200 and height 100 give "0 -100 200 100", covering SVG y -100 to 0, which is model y 100
        // down to 0.
        outputStream.println("<svg xmlns:xlink=\"http://www.w3.org/1999/xlink\" xmlns=\"http://www.w3.org/2000/svg\" viewBox= \"" + bounds.getLeft().ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (-bounds.getTop()).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + bounds.getWidth().ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + bounds.getHeight().ToString(System.Globalization.CultureInfo.InvariantCulture) + "\">");
        initDefinitions();
    }

    protected void initDefinitions()
    {
        outputStream.println("<defs>");

        // refX 10 and refY 5 put the triangle's tip on the path end. orient auto turns it along
        // the last segment, and strokeWidth units scale it with the line width.
        outputStream.println("<marker id=\"ArrowHead\" viewBox=\"0 0 10 10\" refX=\"10\" refY=\"5\" markerUnits=\"strokeWidth\" markerWidth=\"4\" markerHeight=\"3\" orient=\"auto\">");
        outputStream.println("<path d=\"M 0 0 L 10 5 L 0 10 z\" />");
        outputStream.println("</marker>");

        // Referenced by the default node fill url(#LinearGradient); renaming this id breaks that
        // colour.
        outputStream.println("<linearGradient id=\"LinearGradient\">");
        outputStream.println("<stop offset=\"20%\" stop-color=\"lightskyblue\"/>");
        outputStream.println("<stop offset=\"80%\" stop-color=\"white\"/>");
        outputStream.println("</linearGradient>");

        outputStream.println("</defs>");
    }

    public void end()
    {
        outputStream.println("</svg>");
    }

    /// <summary>
    /// Groups print nothing, so the nesting the manager requests leaves no trace in the output.
    /// </summary>
    public void startGroup()
    {
        // currently not supported
    }

    public void endGroup()
    {
        // currently not supported
    }

    public void startLink(String link)
    {
        // The link is passed through SecurityElement.Escape, which replaces XML special characters
        // so it cannot break the attribute quoting.
        outputStream.println("<a href = \"" + System.Security.SecurityElement.Escape(link) + "\">");
    }

    public void endLink()
    {
        outputStream.println("</a>");
    }

    public void drawRect(TSConstRect rect)
    {
        String style = getStyle();
        // y is the negated top, so the model's top edge becomes the rectangle's upper edge in SVG.
        // A top of 30 with height 10 gives y -30, spanning SVG y -30 to -20.
        outputStream.println("<rect style =\"" + style + "\" x =\"" + rect.getLeft().ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" y =\"" + (-rect.getTop()).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" width =\"" + rect.getWidth().ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" height =\"" + rect.getHeight().ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
    }

    public void drawEllipse(TSConstRect rect)
    {
        String style = getStyle();
        outputStream.println("<ellipse style =\"" + style + "\" cx =\"" + rect.getCenterX().ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" cy =\"" + (-rect.getCenterY()).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" rx =\"" + ((double)(rect.getWidth() / 2)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" ry =\"" + ((double)(rect.getHeight() / 2)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
    }

    public void drawOpenPath(java.util.List points)
    {
        // Fill is set to none only while building the style, so edge polylines are not filled as
        // shapes. The caller's fill is then restored for later elements.
        String oldFillColor = getFillColor();
        setFillColor("none");
        String style = getStyle();
        setFillColor(oldFillColor);
        String path = createPathString(points);
        outputStream.println("<path style =\"" + style + "\" d =\"" + path + "\" marker-end =\"url(#ArrowHead)\"/>");
    }

    public void drawClosedPath(java.util.List points)
    {
        String style = getStyle();
        String path = createPathString(points);
        // Z closes the path back to its first point; with no points, d is just "Z".
        path += "Z";
        outputStream.println("<path style =\"" + style + "\" d =\"" + path + "\"/>");
    }

    /// <summary>
    /// The first point starts the path with M and every later one adds an L segment; an empty
    /// string marks that no point has been written yet. Points (1, 2) and (10, 5) give "M 1 -2 L 10
    /// -5".
    /// </summary>
    private String createPathString(java.util.List points)
    {
        String path = "";
        java.util.Iterator pointIterator = points.iterator();
        while (pointIterator.hasNext())
        {
            TSConstPoint point = (TSConstPoint)pointIterator.next();
            if (path.Equals(""))
            {
                path = "M " + point.getX().ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (-point.getY()).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                path = path + " L " + point.getX().ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (-point.getY()).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return path;
    }

    public void drawText(String text, TSConstPoint center)
    {
        if (text != null && !text.Equals(""))
        {
            // Newlines become spaces because a single text element shows one line; escaping then
            // keeps characters such as < and & from breaking the markup.
            text = System.Security.SecurityElement.Escape(text.Replace("\n", " "));
            // text-anchor middle centres the text on x, and the negated y sets the baseline, so
            // the text sits just above the given centre point.
            outputStream.println("<text text-anchor =\"middle\" fill =\"" + getTextColor() + "\" font-family =\"" + getFont() + "\" font-size =\"" + getFontSize().ToString() + "\" x =\"" + center.getX().ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" y =\"" + (-center.getY()).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\">" + text + "</text>");
        }
    }

    private String getStyle()
    {
        // The result reads like "fill:lightgray;stroke:none;stroke-width:1", taken from the
        // current state at call time.
        return "fill:" + getFillColor() + ";stroke:" + getLineColor() + ";stroke-width:" + getLineWidth();
    }

    public String getFillColor()
    {
        return fillColor;
    }

    public void setFillColor(String fillColor)
    {
        this.fillColor = fillColor;
    }

    public String getLineColor()
    {
        return lineColor;
    }

    public void setLineColor(String lineColor)
    {
        this.lineColor = lineColor;
    }

    public String getTextColor()
    {
        return textColor;
    }

    public void setTextColor(String textColor)
    {
        this.textColor = textColor;
    }

    public String getLineWidth()
    {
        return lineWidth;
    }

    public void setLineWidth(String lineWidth)
    {
        this.lineWidth = lineWidth;
    }

    public String getFont()
    {
        return font;
    }

    public void setFont(String font)
    {
        this.font = font;
    }

    public int getFontSize()
    {
        return fontSize;
    }

    public void setFontSize(int fontSize)
    {
        this.fontSize = fontSize;
    }

}
