/*
 * An exception from the conversion family that keeps the two java.lang.Class objects involved in a
 * failed conversion, with or without a message, and returns them through two getters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

namespace com.soldetro.common
{
    [SourceFile(null)]
    [Serializable]
    public class ClassPairException : ConversionException
    {

      private const long SerialVersion = -3727570438655736217L;

	  /// <summary>
	  /// First class of the pair, stored exactly as given, so it may be null.
	  /// </summary>
	  private global::java.lang.Class firstType;

	  /// <summary>
	  /// Second class of the pair, stored exactly as given, so it may also be null.
	  /// </summary>
	  private global::java.lang.Class secondType;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public ClassPairException(global::java.lang.Class c1, global::java.lang.Class c2)
      {
        this.firstType = c1;
        this.secondType = c2;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public ClassPairException(global::java.lang.Class c1, global::java.lang.Class c2, string str)
        : base(str)
      {
        this.firstType = c1;
        this.secondType = c2;
      }

      public virtual global::java.lang.Class GetFirstType()
      {
        return this.firstType;
      }

      public virtual global::java.lang.Class GetSecondType()
      {
        return this.secondType;
      }

      /// <summary>
      /// .NET deserialization constructor, which leaves all the work to the base constructor.
      /// </summary>
      [HideFromJava]
      protected ClassPairException(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
	}
}
