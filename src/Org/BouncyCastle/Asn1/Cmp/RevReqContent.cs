/*
 * ASN.1 wrapper for CMP revocation request content, which is a sequence of RevDetails. It is built
 * either from details or from an existing sequence, and it converts back to an array on demand.
 */
using System;

using Org.BouncyCastle.Asn1;

namespace Org.BouncyCastle.Asn1.Cmp
{
	/**
	* Revocation request content. This is a sequence of RevDetails.
	*/
	public class RevReqContent
		: Asn1Encodable
	{
		private readonly Asn1Sequence content;

		private RevReqContent(
			Asn1Sequence seq)
		{
			content = seq;
		}

		/// <summary>
		/// Returns an existing instance unchanged or wraps an Asn1Sequence. Any other type throws.
		/// </summary>
		public static RevReqContent GetInstance(
			object obj)
		{
			if (obj is RevReqContent)
				return (RevReqContent)obj;
			if (obj is Asn1Sequence)
				return new RevReqContent((Asn1Sequence)obj);
			throw new ArgumentException("Invalid object: " + obj.GetType().Name, "obj");
		}

		public RevReqContent(
			params RevDetails[] revDetails)
		{
			content = new DerSequence(revDetails);
		}

		/// <summary>
		/// Converts each element through RevDetails.GetInstance, preserving sequence order.
		/// </summary>
		public virtual RevDetails[] ToRevDetailsArray()
		{
			RevDetails[] ret = new RevDetails[content.Count];
			for (int i = 0; i != ret.Length; i++)
			{
				ret[i] = RevDetails.GetInstance(content[i]);
			}
			return ret;
		}

		public override Asn1Object ToAsn1Object()
		{
			// Encoding returns the held sequence itself rather than a copy.
			return content;
		}
	}
}
