namespace Solbetia.Foundation.WPF.Core 
{
    /// <summary>
    /// 	Defines clone serialization callbacks on deserializing and serializing operations.
    /// </summary>
    public interface ICloneSerializeCallback 
    {
        /// <summary>
        /// Serialization callback method. Suspends deserializing logic.
        /// </summary>
        void SuspendDeserializationCallback();

        /// <summary>
        /// Serialization callback method. Resumes deserializing logic.
        /// </summary>
        void ResumeDeserializationCallback();

        /// <summary>
        /// Occurs when forced deserialization is called.
        /// </summary>
        void OnDeserialized();
    }
}
