/*
 * Holds a named value that can be read, replaced, printed as "name: value", compared and
 * serialized. Two properties are equal when both their names and their values pass
 * TSSystem.equals. .NET serialization goes through the IKVM serialization helper in both
 * directions, so GetObjectData and the serialization constructor work as a pair.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using IKVM.Attributes;

namespace com.soldetro.util {
[Serializable]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.Implements(new string[] {
    "java.io.Serializable"})]
public class TSProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable {
    private const long serialVersionUID = 1743593166143208308L;
    internal string Name;
    internal object Value;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSProperty(string str) {
        this.Name = str;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSProperty(string str, object obj) {
        this.Name = str;
        this.Value = obj;
    }

    public virtual string getName() {
        return this.Name;
    }

    public virtual object getValue() {
        return this.Value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string toString() {
        // Capacity is the name length plus 2 for the ": " separator, and the value text length is
        // added below. For example, name "size" with value 12 gives 4 + 2 + 2 = 8 characters.
        int length = java.lang.String.instancehelper_length(this.Name) + 2;
        string text = default(string);
        // A null value prints as an empty string, so the result is "name: " rather than "name:
        // null".
        text = this.Value == null ? "" : java.lang.Object.instancehelper_toString(this.Value);
        length += java.lang.String.instancehelper_length(text);
        java.lang.StringBuilder builder = new java.lang.StringBuilder(length);
        builder.append(this.Name);
        builder.append(": ");
        builder.append(text);
        return builder.toString();
    }

    public virtual void setValue(object obj) {
        this.Value = obj;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool equals(object obj) {
        // Identity shortcut. Anything that is not a TSProperty, null included, is unequal.
        if (obj == (object) this) {
            return true;
        }
        if (!(obj is TSProperty)) {
            return false;
        }
        TSProperty other = (TSProperty) obj;
        // Equal only when the names match and the values match under TSSystem.equals. The
        // int-and-compare form is just a boolean AND.
        return (!TSSystem.equals(this.getName(), other.getName()) || !TSSystem.equals(this.getValue(), other.getValue()) ? 0 : 1) != 0;
    }

    [SecurityCritical]
    [HideFromJava]
    protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
        // Writes the fields through the IKVM helper. The protected constructor below reads them
        // back with readObject.
        global::ikvm.@internal.Serialization.writeObject((object) this, info);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
        GetObjectData(info, context);
    }

    [HideFromJava]
    protected TSProperty(SerializationInfo info, StreamingContext context) {
        global::ikvm.@internal.Serialization.readObject((object) this, info);
    }
}
}
