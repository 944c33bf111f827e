/*
 * Extends SearchSettings with a finish node so one search knows both ends, and adds an enabled
 * flag and a description that includes the finish.
 */
using java.lang;
using com.soldetro.graph;
using com.soldetro.util;
namespace com.soldetro.common{
public class PointToPointSettings : SearchSettings {
    private TSNode finishNode;
    private bool enabled;

    public PointToPointSettings(PrinoVan prinoVan) : base(prinoVan) {
    }

    internal override void SetFinishNode(TSNode tSNode) {
        this.finishNode = tSNode;
    }

    internal override TSNode GetFinishNode() {
        return this.finishNode;
    }

    /// <summary>
    /// True even while the finish is still null, since this type always carries the slot.
    /// </summary>
    internal override bool HasFinishNode() {
        return true;
    }

    public virtual bool IsEnabled() {
        return this.enabled;
    }

    public virtual void SetEnabled(bool z) {
        int i = z ? 1 : 0;
        this.enabled = i != 0;
    }

    /// <summary>
    /// The undirected entry is the inverse of IsDirected, and empty text is printed for a missing
    /// start or finish.
    /// </summary>
    protected internal override string GetDataName() {
        return new StringBuilder().append("\t undirected = ").append((IsDirected() ? 0 : 1) != 0).append(TSSystem.eol).append("\tstart node = ").append(GetStartNode() != null ? GetStartNode().getText() : "").append(TSSystem.eol).append("\tfinish node = ").append(this.finishNode != null ? GetFinishNode().getText() : "").append(TSSystem.eol).append("\trange = ").append(GetLevel()).append(TSSystem.eol).append("\treversed = ").append(IsReversed()).toString();
    }
}
}
