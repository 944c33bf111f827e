/*
 * Reads a layout document from XML by composing per-tag readers on a TSCompositeXMLReader base.
 * Every constructor installs a TSDGraphManagerXMLReader under that reader's own tag name. Objects
 * and readers are then registered under string keys: the graph manager under "graphManager" and
 * each service input data under its service name. The setters for graph, node, edge, connector and
 * label readers walk down from the graph manager reader and plug the new reader in at the right
 * level. Call setGraphManager and setUsingLatestDefaults before setServiceInputData, because that
 * method copies both at call time.
 */
using System;

using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.drawing.xml;
using com.soldetro.graph.xml;
using com.soldetro.graph;
using com.soldetro.util.xml;
using com.soldetro.service.xml;
using java.io;
using java.net;
using com.soldetro.drawing;

namespace com.soldetro.service.layout.xml
{
[Serializable]
public class SynoFenXMLReader : TSCompositeXMLReader
{
  /// <summary>
  /// Starts false and is read only when setServiceInputData creates its input data reader.
  /// </summary>
  protected internal bool usingLatestDefaults = false;
  private const long serialVersionUID = 1L;

  
  /// <summary>
  /// Every constructor calls this after its base constructor, registering a default graph manager
  /// reader keyed by that reader's own tag name.
  /// </summary>
  private void init()
  {
    TSDGraphManagerXMLReader tsdmsm = new TSDGraphManagerXMLReader();
    setReader(tsdmsm.getTagName(), tsdmsm);
  }

  public SynoFenXMLReader(Reader r)
      : base(r)
  {
    init();
  }
      

  public SynoFenXMLReader(File f)
      : base(f) 
  {
    init();
  }
      

  public SynoFenXMLReader(String str)
      : base(str) 
  {
    init();
  }
      

  public SynoFenXMLReader(URL url)
      : base(url)
  {
    init();
  }
      

  public virtual PrinoVanManager getGraphManager()
  {
    return (PrinoVanManager)getObjectToRead("graphManager");
  }
      

  public virtual void setGraphManager(PrinoVanManager tsgm)
  {
    setObjectToRead("graphManager", tsgm);
  }
      

  public virtual PrinoVanManagerXMLReader getGraphManagerReader()
  {
    return (PrinoVanManagerXMLReader)getReader("graphManager");
  }
      

  public virtual void setGraphManagerReader(PrinoVanManagerXMLReader tsgmxmlr)
  {
    setReader("graphManager", tsgmxmlr);
  }
      

  public virtual TSServiceInputData getServiceInputData(String str)
  {
    return (TSServiceInputData)getObjectToRead(str);
  }
      

  public virtual void setServiceInputData(String str, TSServiceInputData tssid)
  {
    setObjectToRead(str, tssid);
    TSServiceInputDataXMLReader tssidxmlr = new TSServiceInputDataXMLReader(str);
    // Takes the flag's value now, so a later setUsingLatestDefaults call does not reach this
    // reader.
    tssidxmlr.setUsingLatestDefaults(usingLatestDefaults);
    setReader(str, tssidxmlr);
    // Compares by reference. If a graph manager is set and the data's "all:all:none:graphManager"
    // option holds a different object, a warning is printed and the option is overwritten so both
    // agree. With no graph manager set, the option is left as is.
    if (getGraphManager() != null && 
        getGraphManager() != tssid.getValue(null, "all:all:none:graphManager"))
    {
      TSSystem.println( 
          "Warning: Setting Service input Data PrinoVanManagerLayoutConstants.GRAPH_MANAGER Option",
          2);
      tssid.setOption(null, "all:all:none:graphManager", getGraphManager());
    }
  }
      

  /// <summary>
  /// Derives the key from the data's service name. Data without a name is first given
  /// SynoFenServiceName.TYPE, which changes the data itself, so its name and its key agree.
  /// </summary>
  public virtual void setServiceInputData(TSServiceInputData tssid)
  {
    String str;
    if (tssid.getServiceName() != null) {
      str = tssid.getServiceName().getDefaultName();
    } else {
      tssid.setServiceName(SynoFenServiceName.TYPE);
      str = SynoFenServiceName.TYPE.getDefaultName();
    }
    setServiceInputData(str, tssid);
  }

      

  /// <summary>
  /// This setter and those below expect a PrinoVanManagerXMLReader already registered under
  /// "graphManager" and replace readers inside that chain.
  /// </summary>
  public virtual void setGraphReader(PrinoVanXMLReader tsgxmlr) {
    getGraphManagerReader().setGraphReader(tsgxmlr);
  }
      

  public virtual void setNodeReader(TSNodeXMLReader tsnxmlr) {
    getGraphManagerReader().getGraphReader().setNodeReader(tsnxmlr);
  }
      

  /// <summary>
  /// The same edge reader instance is set on both the graph manager reader and its graph reader, so
  /// both levels hold it.
  /// </summary>
  public virtual void setEdgeReader(TSEdgeXMLReader tsexmlr)
  {
    getGraphManagerReader().setEdgeReader(tsexmlr);
    getGraphManagerReader().getGraphReader().setEdgeReader(tsexmlr);
  }
      

  /// <summary>
  /// Only a TSDNodeXMLReader can hold a connector reader; with any other node reader the call does
  /// nothing.
  /// </summary>
  public virtual void setConnectorReader(TSConnectorXMLReader tscxmlr) {
    TSNodeXMLReader tsnxmlr = 
      getGraphManagerReader().getGraphReader().getNodeReader();
    if (tsnxmlr is TSDNodeXMLReader) {
      ((TSDNodeXMLReader)tsnxmlr).setConnectorReader(tscxmlr);
    }
  }
      

  /// <summary>
  /// Same rule as setConnectorReader: the call is ignored unless the node reader is a
  /// TSDNodeXMLReader.
  /// </summary>
  public virtual void setNodeLabelReader(TSNodeLabelXMLReader tsnlxmlr) {
    TSNodeXMLReader tsnxmlr = 
      getGraphManagerReader().getGraphReader().getNodeReader();
    if (tsnxmlr is TSDNodeXMLReader) {
      ((TSDNodeXMLReader)tsnxmlr).setNodeLabelReader(tsnlxmlr);
    }
  }
      

  /// <summary>
  /// Checks the edge reader of the graph reader, not the one on the graph manager reader, and does
  /// nothing unless it is a TSDEdgeXMLReader.
  /// </summary>
  public virtual void setEdgeLabelReader(TSEdgeLabelXMLReader tselxmlr) {
    TSEdgeXMLReader tsexmlr = 
      getGraphManagerReader().getGraphReader().getEdgeReader();
    if (tsexmlr is TSDEdgeXMLReader) {
      ((TSDEdgeXMLReader)tsexmlr).setEdgeLabelReader(tselxmlr);
    }
  }
      

  /// <summary>
  /// Reaches one level further, into the node reader's connector reader, which must already be set.
  /// </summary>
  public virtual void setConnectorLabelReader(TSConnectorLabelXMLReader 
      tsclxmlr) {
    TSNodeXMLReader tsnxmlr = 
      getGraphManagerReader().getGraphReader().getNodeReader();
    if (tsnxmlr is TSDNodeXMLReader) {
      ((TSDNodeXMLReader)tsnxmlr).getConnectorReader().
        setConnectorLabelReader(tsclxmlr);
    }
  }
      

 /// <summary>
 /// Supplies SynoFenProduct's minor version string and product name to the base class.
 /// </summary>
 protected internal override String getVersion() {        
    return SynoFenProduct.getMinorVersionString();
  }
      

  protected internal override String getProductName(){
    return SynoFenProduct.getProductName();
  }
       
  /// <summary>
  /// The bool passes through 1 or 0 and back, so the field ends up equal to b. It affects only
  /// setServiceInputData calls made afterwards.
  /// </summary>
  public virtual void setUsingLatestDefaults(bool b)
  {
   int c = b ? 1 : 0;
    usingLatestDefaults = (c != 0);
  }

}

}
