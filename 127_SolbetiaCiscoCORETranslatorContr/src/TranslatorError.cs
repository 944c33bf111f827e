/*
 * Defines the error types a translation can report. TranslatorError carries a message, code,
 * failure reason, the offending tree item, a model and two flags. Four subclasses refine it, and
 * KnownType on the base lets each one be sent wherever a TranslatorError is declared.
 * UnmatchTranslatorError adds details on unresolved and extra parts, each with a map from a string
 * key to a decimal quantity.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    [KnownType(typeof(EntireTranslatorError))]
    [KnownType(typeof(UnmatchTranslatorError))]
    [KnownType(typeof(GeneralError))]
    [KnownType(typeof(EntierCORETranslatorError))]
    public class TranslatorError
    {
        /// <summary>
        /// FailureReason.Default and false are both zero values, so a deserialized error that lacks
        /// these members matches one built here.
        /// </summary>
        public TranslatorError() : base() 
        { 
            FailureReason = TranslateFailureReason.Default;
            IsConnectivityError = false;
        }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public ConfigTreeItem Item { get; set; }
        [DataMember]
        public string ErrorCode { get; set; }
        [DataMember]
        public TranslateFailureReason FailureReason { get; set; }
        [DataMember]
        public string ProductModel { get; set; }
        [DataMember]
        public bool IsEmptyCOREResponse { get; set; }
        [DataMember]
        public bool IsConnectivityError { get; set; }
    }

    [DataContract]
    public class EntireTranslatorError : TranslatorError
    {

    }

    [DataContract]
    public class GeneralError : TranslatorError
    {
        [DataMember]
        public string ExceptionMessage { get; set; }
        /// <summary>
        /// GenErrorCode reuses the service return codes, so a GeneralError can carry values such as
        /// GeneralServerError (500).
        /// </summary>
        [DataMember]
        public TranslatorServiceReturnCode GenErrorCode { get; set; }
    }
    [DataContract]
    public class UnresolvedPartsTranslatorInfo
    {
        /// <summary>
        /// Items uses ConfigTreeItemLinkedList, so items appended through its Add overloads skip
        /// nulls.
        /// </summary>
        [DataMember]
        public ConfigTreeItemLinkedList Items { get; set; }
        [DataMember]
        public Dictionary<string, decimal> QtyMap { get; set; }
        [DataMember]
        public LinkedList<string> MissingServices { get; set; }
    }

    [DataContract]
    public class ExtraPartsTranslatorInfo
    {
        [DataMember]
        public Dictionary<string, decimal> QtyMap { get; set; }
    }
    [DataContract]
    public class UnmatchTranslatorError : TranslatorError
    {
        [DataMember]
        public UnresolvedPartsTranslatorInfo UnresolvedPartsInfo { get; set; }
        [DataMember]
        public ExtraPartsTranslatorInfo ExtraPartsInfo { get; set; }
    }

    [DataContract]
    public class EntierCORETranslatorError : TranslatorError
    {
        [DataMember]
        public bool IsXAAS { get; set; }
    }

}
