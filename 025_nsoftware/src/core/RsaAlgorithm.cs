/*
 * Base that adds SetParameters to AsymmetricAlgorithm; XML import does nothing and export returns
 * an empty string.
 */
namespace nsoftware.core {
using System.Security.Cryptography;

	internal abstract class RsaAlgorithm : AsymmetricAlgorithm {
		public abstract void SetParameters(RsaKeyParameters parameters);
		public override void FromXmlString(string xmlString) {}
		public override string ToXmlString(bool includePrivateParameters) {return "";}
	}
}
