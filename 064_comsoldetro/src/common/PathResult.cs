/*
 * Holds a search outcome: the found flag, the cost and the edge list, which search code fills by
 * adding straight into the list GetEdges returns.
 */
using java.lang;
using java.util;
using com.soldetro.util;
namespace com.soldetro.common{
public class PathResult : DescribedBase {
    private bool found;
    private TSDList edges;
    private int cost;

    public PathResult() {
        ResetState();
    }

    internal virtual void SetCost(int i) {
        this.cost = i;
    }

    internal virtual void SetFound(bool z) {
        int i = z ? 1 : 0;
        this.found = i != 0;
    }

    public virtual bool IsFound() {
        return this.found;
    }

    public virtual List GetEdges() {
        return this.edges;
    }

    public virtual int GetCost() {
        return this.cost;
    }

    private void ResetState() {
        this.edges = new TSDList();
        this.found = false;
        this.cost = 0;
    }

    /// <summary>
    /// Describes only the cost; the flag and edges are left out.
    /// </summary>
    protected internal override string GetDataName() {
        return new StringBuilder().append("\tcost = ").append(this.cost).toString();
    }
}
}
