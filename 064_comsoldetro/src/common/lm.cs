/*
 * Gathers small helpers for licensing, graph layout data, number conversion, expression evaluation
 * and reflective configuration. HostIdExtractor works out the operating system family from system
 * properties, runs a shell command and pulls a machine identifier out of its output. EdgeLists
 * keeps edge lists and stores a per-edge backward flag on BackwardAwareEdge wrappers, which it has
 * its base class create. The converters map between boxed number types. GlobalValueExpression
 * hands its name to an evaluator found by function name, and StaticFieldLoader parses string
 * values and writes them into public static fields through reflection.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using com.soldetro.util;
using com.soldetro.util.evaluator;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.lang.reflect;
using java.math;
using java.util;
using java.util.regex;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public sealed class HostIdExtractor : java.lang.Object
	{
		/// <summary>
		/// Returns an upper-cased identifier. On Windows it is the first XXXX-XXXX hex group on the
		/// second line of "dir c:" output. On Mac and Unix it is the text after "ether" in ifconfig
		/// output, and on Linux the text after "HWaddr". On HP-UX it is the trimmed first line of
		/// "uname -i". Any system classed as "Other" throws TSLicenseRuntimeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetHostId()
		{
			string property = java.lang.System.getProperty("os.name");
			string text = null;
			string text2;
			// Case is folded with Locale.ENGLISH so that the match does not depend on the default
			// locale's casing rules.
			if (String.instancehelper_indexOf(String.instancehelper_toUpperCase(property, Locale.ENGLISH), "WINDOWS") != -1)
			{
				// A "9" anywhere in the name, or an M in its upper-cased form, selects the 9x
				// command shell; every other Windows name counts as NT.
				if (String.instancehelper_indexOf(property, "9") != -1 || String.instancehelper_indexOf(String.instancehelper_toUpperCase(property, Locale.ENGLISH), "M") != -1)
				{
					text2 = "Windows 9x";
				}
				else
				{
					text2 = "Windows NT";
				}
			}
			else
			{
				string property2 = java.lang.System.getProperty("file.separator");
				string property3 = java.lang.System.getProperty("path.separator");
				// Each Unix-like branch needs "/" and ":" as separators. The name tests run in
				// order, so a name matching none of them still becomes "Unix" when the separators
				// fit.
				if (String.instancehelper_equals(property2, "/") && String.instancehelper_equals(property3, ":") && String.instancehelper_indexOf(String.instancehelper_toUpperCase(property, Locale.ENGLISH), "MAC") != -1)
				{
					text2 = "MacOSX";
				}
				else if (String.instancehelper_equals(property2, "/") && String.instancehelper_equals(property3, ":") && String.instancehelper_indexOf(String.instancehelper_toUpperCase(property, Locale.ENGLISH), "HP-UX") != -1)
				{
					text2 = "HP-UX";
				}
				else if (String.instancehelper_equals(property2, "/") && String.instancehelper_equals(property3, ":") && String.instancehelper_indexOf(String.instancehelper_toUpperCase(property, Locale.ENGLISH), "LINUX") != -1)
				{
					text2 = "Linux";
				}
				else if (String.instancehelper_equals(property2, "/") && String.instancehelper_equals(property3, ":"))
				{
					text2 = "Unix";
				}
				else
				{
					text2 = "Other";
				}
			}
			if (String.instancehelper_indexOf(text2, "Windows") != -1)
			{
				InputStream inputStream;
				try
				{
					// 9x systems get command.com and NT systems get cmd; both list drive C, whose
					// header shows the volume serial.
					string command = (!String.instancehelper_equals(text2, "Windows NT")) ? "command.com /c dir c:" : "cmd /c dir c:";
					inputStream = Runtime.getRuntime().exec(command).getInputStream();
				}
				catch (IOException ex)
				{
					// A failure to start the command surfaces as a SecurityException wrapping the
					// IOException, unlike read failures, which become TSLicenseRuntimeException.
					throw new SecurityException(ex);
				}
				try
				{
					BufferedReader bufferedReader = new BufferedReader(new InputStreamReader(inputStream));
					// The first line is skipped. Output with fewer than two lines throws instead
					// of returning.
					string text3 = bufferedReader.readLine();
					if (text3 != null)
					{
						text3 = bufferedReader.readLine();
					}
					if (text3 != null)
					{
						text3 = String.instancehelper_trim(text3);
						// Matches two groups of four hex digits joined by a hyphen, such as
						// "1A2B-3C4D". If the trimmed line has no such group, the identifier stays
						// null.
						Pattern pattern = Pattern.compile("[a-fA-F0-9]{4}\\-[a-fA-F0-9]{4}");
						Matcher matcher = pattern.matcher(CharSequence.Cast(text3));
						if (matcher.find())
						{
							text = String.instancehelper_substring(text3, matcher.start(), matcher.end());
						}
					}
					else
					{
						throw new TSLicenseRuntimeException(TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostIDExtractor_ERROR"));
					}
					bufferedReader.close();
				}
				catch (IOException)
				{
					throw new TSLicenseRuntimeException(TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostIDExtractor_ERROR"));
				}
			}
			else if (!String.instancehelper_equals(text2, "Other"))
			{
				try
				{
					// HP-UX runs "uname -i"; Mac, Linux and Unix run "/sbin/ifconfig -a" first.
					string command2 = (!String.instancehelper_equals(text2, "HP-UX")) ? "/sbin/ifconfig -a" : "uname -i";
					InputStream inputStream = Runtime.getRuntime().exec(command2).getInputStream();
					BufferedReader bufferedReader = new BufferedReader(new InputStreamReader(inputStream));
					if (String.instancehelper_equals(text2, "MacOSX") || String.instancehelper_equals(text2, "Linux") || String.instancehelper_equals(text2, "Unix"))
					{
						// Stops at the first matching line or at end of output, so the first
						// interface that lists an address wins.
						for (;;)
						{
							if (text != null)
							{
								break;
							}
							string text3 = bufferedReader.readLine();
							if (text3 == null)
							{
								break;
							}
							if (String.instancehelper_equals(text2, "MacOSX") || String.instancehelper_equals(text2, "Unix"))
							{
								if (String.instancehelper_indexOf(text3, "ether") != -1)
								{
									// Everything after the first "ether" is kept and trimmed. For
									// example, "\tether 00:1a:2b:3c:4d:5e" gives
									// "00:1a:2b:3c:4d:5e", which the final return upper-cases.
									text = String.instancehelper_trim(String.instancehelper_split(text3, "ether")[1]);
								}
							}
							if (String.instancehelper_equals(text2, "Linux"))
							{
								if (String.instancehelper_indexOf(text3, "HWaddr") != -1)
								{
									// A line such as "eth0 Link encap:Ethernet  HWaddr
									// 00:1A:2B:3C:4D:5E" yields "00:1A:2B:3C:4D:5E".
									text = String.instancehelper_trim(String.instancehelper_split(text3, "HWaddr")[1]);
								}
							}
						}
						// Falls back to /bin/ifconfig only when /sbin/ifconfig ran but printed no
						// matching line. If starting /sbin/ifconfig throws IOException, the catch
						// below ends the method instead.
						if (text == null)
						{
							command2 = "/bin/ifconfig -a";
							inputStream = Runtime.getRuntime().exec(command2).getInputStream();
							bufferedReader = new BufferedReader(new InputStreamReader(inputStream));
							for (;;)
							{
								if (text != null)
								{
									break;
								}
								string text3 = bufferedReader.readLine();
								if (text3 == null)
								{
									break;
								}
								if (String.instancehelper_equals(text2, "MacOSX") || String.instancehelper_equals(text2, "Unix"))
								{
									if (String.instancehelper_indexOf(text3, "ether") != -1)
									{
										text = String.instancehelper_trim(String.instancehelper_split(text3, "ether")[1]);
									}
								}
								if (String.instancehelper_equals(text2, "Linux"))
								{
									if (String.instancehelper_indexOf(text3, "HWaddr") != -1)
									{
										text = String.instancehelper_trim(String.instancehelper_split(text3, "HWaddr")[1]);
									}
								}
							}
						}
					}
					else if (String.instancehelper_equals(text2, "HP-UX"))
					{
						// Only the first output line is used for HP-UX.
						string text3 = String.instancehelper_trim(bufferedReader.readLine());
						bufferedReader.close();
						text = text3;
					}
				}
				catch (IOException)
				{
					throw new TSLicenseRuntimeException(TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostIDExtractor_ERROR"));
				}
			}
			else
			{
				throw new TSLicenseRuntimeException(TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSHostIDExtractor_ERROR"));
			}
			return String.instancehelper_toUpperCase(text, Locale.ENGLISH);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HostIdExtractor()
		{
		}
	}
	/// <summary>
	/// Keeps an ordinary and a reflexive edge list, and gives each edge a wrapper that records
	/// whether the edge is treated as backward.
	/// </summary>
	[SourceFile(null)]
	public class EdgeLists : DescribedBase
	{
		private TSDList edges;

		private TSDList reflexiveEdges;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeLists()
		{
			this.edges = new TSDList();
			this.reflexiveEdges = new TSDList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsBackwardEdge(TSEdge tse)
		{
			// The cast relies on the wrapper having been made by CreateEdgeWrapper below. A
			// wrapper of any other type makes the cast throw InvalidCastException.
			BackwardAwareEdge wrapper = (BackwardAwareEdge)base.GetWrapper(tse);
			bool result = wrapper.isBackwardEdge;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge i)
		{
			// Through this override, every wrapper the base creates carries an isBackwardEdge
			// field that starts as false.
			return new BackwardAwareEdge(i, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetBackwardEdge(TSEdge i, bool flag)
		{
			// The round trip through a byte leaves the stored flag equal to the argument.
			sbyte b = (!flag) ? ((sbyte)0) : ((sbyte)1);
			BackwardAwareEdge wrapper = (BackwardAwareEdge)base.GetWrapper(i);
			wrapper.isBackwardEdge = ((b != 0) ? 1 : 0) != 0;
		}

		/// <summary>
		/// Returns the held list itself, so changes a caller makes to it change this object.
		/// </summary>
		public virtual List GetEdges()
		{
			return this.edges;
		}

		public virtual List GetReflexiveEdges()
		{
			return this.reflexiveEdges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeLists()
		{
			this.InitializeLists();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// A null list counts as zero edges in the description.
			int num = this.edges != null ? this.edges.size() : 0;
			int num2 = this.reflexiveEdges != null ? this.reflexiveEdges.size() : 0;
			return new StringBuilder().append("\tedge list has ").append(num).append(" edges")
				.append(TSSystem.eol)
				.append("\treflexive edge list has ")
				.append(num2)
				.append(" edges")
				.toString();
		}
	}
	/// <summary>
	/// A per-edge wrapper that adds the backward flag to the base multi-edge record.
	/// </summary>
	[SourceFile(null)]
	internal class BackwardAwareEdge : MultiEdgeRecord
	{
		internal bool isBackwardEdge;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BackwardAwareEdge(TSEdge d, GraphAlgorithmData g)
			: base(d, g)
		{
			this.InitializeFlags();
		}

		private void InitializeFlags()
		{
			this.isBackwardEdge = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			// Appends the flag on its own tab-indented line after the base description.
			return new StringBuilder().append(base.DescribeOwner())
				.append(TSSystem.eol)
				.append("\tisBackwardEdge = ")
				.append(this.isBackwardEdge)
				.toString();
		}
	}
	[SourceFile(null)]
	public class ShortConverter : NumberConverterBase
	{
		/// <summary>
		/// Returns null for null input. String input is parsed by ParseNumber with the locale and
		/// custom data. Short input is formatted as text with the locale's plain format. Any other
		/// class throws InvalidInputTypeException, and the comparison is on the exact class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object input, object customData, Locale locale)
		{
			object obj = null;
			if (input != null)
			{
				Class @class = Object.instancehelper_getClass(input);
				if (@class == ClassLiteral<String>.Value)
				{
					obj = this.ParseNumber(input, locale, customData);
				}
				else if (@class == ClassLiteral<Short>.Value)
				{
					// The short is widened to long for the format call; the value is unchanged.
					obj = GetPlainFormat(locale).format((long)((Short)input).shortValue());
				}
				else
				{
					string message = "Conversion is not defined for input class: ";
					Class classInput = @class;
					throw new InvalidInputTypeException(message, classInput);
				}
			}
			return obj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override Number RoundValue(Number number)
		{
			// Math.round on a float rounds half up, so 2.5f gives 3 and -2.5f gives -2. The int is
			// then cast to short, which keeps only its low 16 bits: 40000 becomes -25536.
			return new Short((short)Math.round(number.floatValue()));
		}

		protected internal override string TypeName()
		{
			return "Short";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortConverter()
		{
		}
	}
	[Implements(new string[]
	{
		"com.soldetro.common.INamedSerializable"
	})]
	[System.Serializable]
	[SourceFile(null)]
	public class GlobalValueExpression : EvaluatorExpression, IEvaluable, INamedSerializable
	{
		// Set to "globalValueOf" in the static constructor. Subclasses can route to another
		// evaluator by overriding GetFunctionName.
		internal static string FunctionName;

		internal string name;

		// Fixed so that serialized instances stay readable while the class shape stays compatible.
		private const long serialVersionUID = 8728367259492914041L;

		static GlobalValueExpression()
		{
			FunctionName = "globalValueOf";
		}

		protected internal virtual string GetFunctionName()
		{
			return GlobalValueExpression.FunctionName;
		}

		public virtual string GetDisplayName()
		{
			return this.name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GlobalValueExpression(TSEvaluatorManagerInterface tsemi, string str)
			: base(tsemi)
		{
			this.name = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Evaluate(TSAttributedObject tsao, TSContext tsc)
		{
			string text = this.GetFunctionName();
			// Finds the evaluator registered under the function name in the manager resolved for
			// this context.
			TSEvaluator tSEvaluator = this.ResolveEvaluatorManager(tsc).getEvaluator(text);
			if (tSEvaluator != null)
			{
				object[] args = new object[]
				{
					this.GetDisplayName()
				};
				// The display name is the single argument. When no evaluator is registered, the
				// method returns null instead.
				return tSEvaluator.evaluate(new TSEvaluatorData(text, args, tsao, tsc));
			}
			return null;
		}

		protected internal virtual void SetName2(string str)
		{
			this.name = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string text = base.toString();
			// Falls back to the name wrapped in double angle brackets when the base gives no text;
			// for example, the name "rate" prints as "<<rate>>".
			if (text == null)
			{
				StringBuffer stringBuffer = new StringBuffer();
				stringBuffer.append('<');
				stringBuffer.append('<');
				stringBuffer.append(this.GetDisplayName());
				stringBuffer.append('>');
				stringBuffer.append('>');
				text = stringBuffer.toString();
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}
	}
	[SourceFile(null)]
	public class DoubleToFloatConverter : ConverterBase2
	{
		/// <summary>
		/// Converts in both directions: Double to Float and Float to Double. Null gives null, and
		/// any other class throws InvalidInputTypeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object input)
		{
			if (input != null)
			{
				Class @class = Object.instancehelper_getClass(input);
				if (@class == ClassLiteral<Double>.Value)
				{
					Float float2 = new Float(((Double)input).floatValue());
					// The bounds are the largest finite float magnitude. A value such as 1e39, or
					// either infinity, throws ConversionException. NaN fails both comparisons, so
					// it passes through as a Float NaN.
					if (((Double)input).doubleValue() > 3.4028234663852886E+38 || ((Double)input).doubleValue() < -3.4028234663852886E+38)
					{
						string message = new StringBuilder().append("Input string ").append(input).append(" is out of valid value ")
							.append("range for Float value type.")
							.toString();
						throw new ConversionException(message);
					}
					return float2;
				}
				if (@class == ClassLiteral<Float>.Value)
				{
					return new Double(((Float)input).doubleValue());
				}
				string message2 = "Conversion is not defined for input class: ";
				Class classInput = @class;
				throw new InvalidInputTypeException(message2, classInput);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object input, object customData)
		{
			string message = "This converter is not customizable.";
			throw new UnsupportedOperationException(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DoubleToFloatConverter()
		{
		}
	}
	[SourceFile(null)]
	public class DoubleToBigDecimalConverter : ConverterBase2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object input)
		{
			if (input != null)
			{
				Class @class = Object.instancehelper_getClass(input);
				if (@class == ClassLiteral<Double>.Value)
				{
					// new BigDecimal(double) keeps the exact binary value, so 0.1 becomes
					// 0.1000000000000000055511151231257827021181583404541015625. NaN and
					// infinities throw NumberFormatException.
					return new BigDecimal(((Double)input).doubleValue());
				}
				if (@class == ClassLiteral<BigDecimal>.Value)
				{
					// Converting back may round, because a double holds fewer digits than a
					// BigDecimal can.
					return new Double(((BigDecimal)input).doubleValue());
				}
				string message = "Conversion is not defined for input class: ";
				Class classInput = @class;
				throw new InvalidInputTypeException(message, classInput);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object input, object customData)
		{
			string message = "This converter is not customizable.";
			throw new UnsupportedOperationException(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DoubleToBigDecimalConverter()
		{
		}
	}
	[SourceFile(null)]
	public class StaticFieldLoader : java.lang.Object
	{
		/// <summary>
		/// Only stored and returned here; LoadFields reads fieldValues alone.
		/// </summary>
		private Map fieldSources;

		private Map fieldValues;

		[SpecialName]
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFieldSources(Map m)
		{
			this.fieldSources = m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Map GetFieldValues()
		{
			return this.fieldValues;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StaticFieldLoader()
		{
			this.fieldSources = new HashMap();
			this.fieldValues = new HashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFieldValues(Map m)
		{
			this.fieldValues = m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Map GetFieldSources()
		{
			return this.fieldSources;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void LoadFields()
		{
			Iterator iterator = this.fieldValues.keySet().iterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				string value = (string)this.fieldValues.@get(text);
				// Splits at the last ":", then splits the class part at its last ".". This gives
				// the class name, field name and value type.
				string text2 = String.instancehelper_substring(text, 0, String.instancehelper_lastIndexOf(text, ":"));
				string text3 = String.instancehelper_substring(text, String.instancehelper_lastIndexOf(text, ":") + 1);
				string text4 = String.instancehelper_substring(text2, 0, String.instancehelper_lastIndexOf(text2, "."));
				string text5 = String.instancehelper_substring(text2, String.instancehelper_lastIndexOf(text2, ".") + 1);
				int num = 0;
				try
				{
					// Class.forName loads the class and runs its static initialisation before the
					// field is set.
					Class clazz = Class.forName(text4, GetCallerId());
					// getFields returns only public fields, including inherited ones, so a
					// non-public field is reported as not found.
					Field[] fields = clazz.getFields(GetCallerId());
					int num2 = 0;
					while (num2 < fields.Length)
					{
						Field field = fields[num2];
						string name = field.getName();
						if (String.instancehelper_equals(name, text5))
						{
							if (String.instancehelper_equals(text3, "java.lang.Integer"))
							{
								// For a static field the object argument is ignored. A value that
								// does not parse throws NumberFormatException, which is not caught
								// here and ends the whole load.
								field.@set(clazz, new Integer(value), GetCallerId());
								num = 1;
							}
							else if (String.instancehelper_equals(text3, "java.lang.Long"))
							{
								field.@set(clazz, new Long(value), GetCallerId());
								num = 1;
							}
							else
							{
								// Other value types are built through a public constructor that
								// takes one String.
								Class class2 = Class.forName(text3, GetCallerId());
								Class[] parameterTypes = new Class[]
								{
									ClassLiteral<String>.Value
								};
								object[] args = new object[]
								{
									value
								};
								Constructor constructor = class2.getConstructor(parameterTypes, GetCallerId());
								object value2 = constructor.newInstance(args, GetCallerId());
								field.@set(clazz, value2, GetCallerId());
								num = 1;
							}
						}
						num2++;
					}
				}
				catch (ClassNotFoundException ex)
				{
					// Each reflective failure is printed and the loop moves to the next key. Since
					// the found flag stays 0, "Cannot find field" is printed as well, unless the
					// failure came after a match.
					java.lang.System.@out.println(new StringBuilder().append("Cannot find class: ").append(text4).toString());
					ex.printStackTrace();
				}
				catch (IllegalAccessException ex)
				{
					java.lang.System.@out.println(new StringBuilder().append("Cannot set: ").append(text4).toString());
					ex.printStackTrace();
				}
				catch (InstantiationException ex)
				{
					java.lang.System.@out.println(new StringBuilder().append("Cannot initialize class: ").append(text3).toString());
					ex.printStackTrace();
				}
				catch (NoSuchMethodException ex)
				{
					java.lang.System.@out.println(new StringBuilder().append("Cannot initialize class: ").append(text3).toString());
					ex.printStackTrace();
				}
				catch (InvocationTargetException ex)
				{
					java.lang.System.@out.println(new StringBuilder().append("Cannot initialize class: ").append(text3).toString());
					ex.printStackTrace();
				}
				if (num == 0)
				{
					java.lang.System.@out.println(new StringBuilder().append("Cannot find field: ").append(text).toString());
				}
			}
		}

		[SpecialName]
		private static CallerID GetCallerId()
		{
			// The CallerID is created lazily on first use and then reused for every reflective
			// call.
			if (StaticFieldLoader.callerId == null)
			{
				StaticFieldLoader.callerId = new CallerIdImpl();
			}
			return StaticFieldLoader.callerId;
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
