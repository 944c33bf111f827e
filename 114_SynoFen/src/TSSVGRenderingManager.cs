/*
 * Pairs the base rendering manager with an SVG context that writes to the given stream and
 * encoding.
 */
using System;
using com.soldetro.drawing;

public class TSSVGRenderingManager : TSRenderingManager
{
    public TSSVGRenderingManager(TSDGraphManager manager, java.io.OutputStream outputStream, String encoding) : base(manager, new TSSVGRenderingContext(outputStream, encoding))
    {
    }
}
