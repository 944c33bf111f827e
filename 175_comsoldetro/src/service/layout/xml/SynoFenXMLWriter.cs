/*
 * Writes a layout document to XML as the counterpart of SynoFenXMLReader, composing per-tag
 * writers on a TSCompositeXMLWriter base. Each constructor installs a TSDGraphManagerXMLWriter
 * under that writer's own tag name, and the graph manager and each service input data are then
 * registered under string keys. Unlike the reader, registering input data neither syncs its graph
 * manager option nor carries a defaults flag.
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

namespace com.soldetro.service.layout.xml
{
public class SynoFenXMLWriter : TSCompositeXMLWriter
{
  /// <summary>
  /// Every constructor calls this after its base constructor, registering a default graph manager
  /// writer keyed by that writer's own tag name.
  /// </summary>
  private void init()
  {
    TSDGraphManagerXMLWriter tsdmsm = new TSDGraphManagerXMLWriter();
    setWriter(tsdmsm.getTagName(), tsdmsm);
  }

  public SynoFenXMLWriter(Writer w)
        : base(w)
  {
    init();
  }
      

  public SynoFenXMLWriter(File f)
      : base(f) 
  {
    init();
  }
      

  public SynoFenXMLWriter(String str)
      : base(str)
  {
    init();
  }
      

  public virtual PrinoVanManager getGraphManager()
  {
    return (PrinoVanManager)getObjectToWrite("graphManager");
  }
      

  public virtual void setGraphManager(PrinoVanManager tsgm)
  {
    setObjectToWrite("graphManager", tsgm);
  }
      

  public virtual PrinoVanManagerXMLWriter getGraphManagerWriter()
  {
    return (PrinoVanManagerXMLWriter)getWriter("graphManager");
  }
      

  public virtual void setGraphManagerWriter(PrinoVanManagerXMLWriter 
      tsgmxmlw)
  {
    setWriter("graphManager", tsgmxmlw);
  }
      

  public virtual TSServiceInputData getServiceInputData(String str)
  {
    return (TSServiceInputData)getObjectToWrite(str);
  }
      

  /// <summary>
  /// Registers the data and a fresh TSServiceInputDataXMLWriter under the same key str.
  /// </summary>
  public virtual void setServiceInputData(String str, TSServiceInputData tssid)
  {
    setObjectToWrite(str, tssid);
    setWriter(str, new TSServiceInputDataXMLWriter(str));
  }
      

  /// <summary>
  /// Without a service name the key falls back to "layout", and the data's own service name stays
  /// unset, unlike in the reader.
  /// </summary>
  public virtual void setServiceInputData(TSServiceInputData tssid)
  {
    String str;
    if (tssid.getServiceName() != null) {
      str = tssid.getServiceName().getDefaultName();
    } else {
      str = "layout";
    }
    setServiceInputData(str, tssid);
  }

      

  /// <summary>
  /// This setter and those below expect a PrinoVanManagerXMLWriter already registered under
  /// "graphManager".
  /// </summary>
  public virtual void setGraphWriter(PrinoVanXMLWriter tsgxmlw) {
    getGraphManagerWriter().setGraphWriter(tsgxmlw);
  }
      

  public virtual void setNodeWriter(TSNodeXMLWriter tsnxmlw) {
    getGraphManagerWriter().getGraphWriter().setNodeWriter(tsnxmlw);
  }
      

  /// <summary>
  /// Sets one writer instance on both the graph manager writer and its graph writer.
  /// </summary>
  public virtual void setEdgeWriter(TSEdgeXMLWriter tsexmlw)
  {
    getGraphManagerWriter().setEdgeWriter(tsexmlw);
    getGraphManagerWriter().getGraphWriter().setEdgeWriter(tsexmlw);
  }
      

  /// <summary>
  /// The call is ignored unless the node writer is a TSDNodeXMLWriter, and the label setters below
  /// make the same kind of check.
  /// </summary>
  public virtual void setConnectorWriter(TSConnectorXMLWriter tscxmlw) {
    TSNodeXMLWriter tsnxmlw = getGraphManagerWriter().
      getGraphWriter().getNodeWriter();
    if (tsnxmlw is TSDNodeXMLWriter) {
      ((TSDNodeXMLWriter)tsnxmlw).setConnectorWriter(tscxmlw);
    }
  }
      

  public virtual void setNodeLabelWriter(TSNodeLabelXMLWriter tsnlxmlw) {
    TSNodeXMLWriter tsnxmlw = getGraphManagerWriter().
      getGraphWriter().getNodeWriter();
    if (tsnxmlw is TSDNodeXMLWriter) {
      ((TSDNodeXMLWriter)tsnxmlw).setNodeLabelWriter(tsnlxmlw);
    }
  }
      

  public virtual void setEdgeLabelWriter(TSEdgeLabelXMLWriter tselxmlw) {
    TSEdgeXMLWriter tsexmlw = getGraphManagerWriter().
      getGraphWriter().getEdgeWriter();
    if (tsexmlw is TSDEdgeXMLWriter) {
      ((TSDEdgeXMLWriter)tsexmlw).setEdgeLabelWriter(tselxmlw);
    }
  }
      

  /// <summary>
  /// Reaches into the node writer's connector writer, which must already be set.
  /// </summary>
  public virtual void setConnectorLabelWriter(TSConnectorLabelXMLWriter 
      tsclxmlw) {
    TSNodeXMLWriter tsnxmlw = getGraphManagerWriter().
      getGraphWriter().getNodeWriter();
    if (tsnxmlw is TSDNodeXMLWriter) {
      ((TSDNodeXMLWriter)tsnxmlw).getConnectorWriter().
        setConnectorLabelWriter(tsclxmlw);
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
}

}
