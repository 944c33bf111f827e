/*
 * Validation result that keeps the raw translator response for internal use and exposes only its
 * error. COREError returns null when no response was stored, so callers must check it before
 * reading.
 */
using BeldeTia.Contract;
using Solbetia.CiscoCORE.Translator.Contracts;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CCWMediator
{
    public partial class ValidateResult : ValidateResultBase
    {
        internal CORETranslatorResponse coreResponse;

        public List<CORETranslatorResponse> SepatedItemsResponseList;

        public TranslatorError COREError
        {
            get
            {
                if (coreResponse == null)
                {
                    return null;
                }
                return coreResponse.Error;
            }
        }

        public ValidateResult()
        {
        }
    }
}
