/*
 * Wraps a graph as topological-sort input, adding no settings and an empty description.
 */
using com.soldetro.graph;
namespace com.soldetro.common{
public class TopologicalOrderSettings : AbstractGraphObject {
    public TopologicalOrderSettings(PrinoVan prinoVan) : base(prinoVan) {
    }

    protected internal override string GetDataName() {
        return "";
    }
}
}
