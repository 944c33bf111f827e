/*
 * Holds a name and a value, both of which can be replaced after construction;
 * PrinoVanChangeEventData reads attribute names and values from such pairs.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph.events
{
  [SourceFile(null)]
  public class TSNameValuePair : Object
  {
    private string name;
    private object value;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSNameValuePair(string name, object obj)
    {
      this.name = null;
      this.value = null;
      this.name = name;
      this.value = obj;
    }

    public virtual string getName() => this.name;

    public virtual object getValue() => this.value;

    public virtual void setName(string name) => this.name = name;

    public virtual void setValue(object newValue) => this.value = newValue;
  }
}
