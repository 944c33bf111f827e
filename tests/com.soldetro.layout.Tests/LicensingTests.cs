using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.licensing;
using Xunit;

// Every layout and analysis job starts by building a graph, and the graph checks the licence
// (TSILicenseManager.checkLicenseException). No licence is made here, so the jobs stop there.
public class LicensingTests
{
    [Fact]
    public void BuildingTheGraphForALayoutIsRefusedWithoutALicence()
    {
        TSDGraphManager manager = new TSDGraphManager();

        Assert.Throws<TSLicenseRuntimeException>(() => manager.getAnchorGraph().addNode());
    }

    [Fact]
    public void AMadeUpLicenceKeyIsRefusedAndGraphsStayLocked()
    {
        Assert.Throws<TSLicenseRuntimeException>(() => TSLicenseManager.initTSSLicensing("not-a-licence-key"));

        Assert.Throws<TSLicenseRuntimeException>(() => new PrinoVan());
    }
}
