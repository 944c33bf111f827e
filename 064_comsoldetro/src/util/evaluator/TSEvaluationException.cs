/*
 * Defines an exception type that carries an optional message, with a constructor used when it is
 * rebuilt during .NET deserialization.
 */
namespace com.soldetro.util.evaluator
{
    [global::System.Serializable]
    public class TSEvaluationException : global::java.lang.Exception
    {
        private const long serialVersionUID = 6926375725640954993L;

        public TSEvaluationException(string str)
             : base(str)
        {
        }

        public TSEvaluationException()
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        protected TSEvaluationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
             : base(info, context)
        {
        }
    }
}
