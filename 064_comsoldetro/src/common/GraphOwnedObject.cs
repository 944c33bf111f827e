/*
 * Base for objects tied to an owning graph object and an AlgorithmData context, with a toString
 * that prints the class name and then the owner inside braces on separate lines.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
    public abstract class GraphOwnedObject : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual string DescribeOwner()
        {
            // Prints [NULL] instead of calling getName when there is no owner.
            return "\towner object: " + ((this.owner == null) ? "[NULL]" : this.owner.getName());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal GraphOwnedObject(AlgorithmData context)
        {
            this.context = context;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            string className = this.getClass().getName();
            string ownerText = this.DescribeOwner();
            // Initial capacity covers the class name, the owner text, three line breaks and a few
            // characters for the braces.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(className.Length + ownerText.Length + com.soldetro.util.TSSystem.eol.Length * 3 + 3);
            stringBuilder.append(className);
            stringBuilder.append(com.soldetro.util.TSSystem.eol);
            stringBuilder.append('{');
            stringBuilder.append(com.soldetro.util.TSSystem.eol);
            stringBuilder.append(ownerText);
            stringBuilder.append(com.soldetro.util.TSSystem.eol);
            stringBuilder.append('}');
            return stringBuilder.toString();
        }

        /// <summary>
        /// Set by subclasses and may be null, which DescribeOwner handles.
        /// </summary>
        internal TSExtendableGraphObject owner;

        internal AlgorithmData context;
    }
}
