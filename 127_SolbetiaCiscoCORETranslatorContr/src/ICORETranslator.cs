/*
 * WCF service contract with two operations: Translate takes one request, and TranslateCompound
 * takes a header plus a list of requests and returns a compound response.
 */
using System.ServiceModel;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [ServiceContract]
    public interface ICORETranslator
    {
        [OperationContract]
        CORETranslatorResponse Translate(CORETranslatorRequest request);

        [OperationContract]
        CORETranslatorResponseCompound TranslateCompound(CORETranslatorRequestCompound request);

    }
}
