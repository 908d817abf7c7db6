// Stand-in for the NIFTY Cloud mobile backend (NCMB) Unity SDK's NCMBException: the error a backend call answers with.
using System;

namespace NCMB
{
	public class NCMBException : Exception
	{
		string m_ErrorMessage;

		public string ErrorCode { get; set; }

		public string ErrorMessage
		{
			get { return m_ErrorMessage; }
			set { m_ErrorMessage = value; }
		}

		public override string Message { get { return m_ErrorMessage ?? base.Message; } }

		public NCMBException() : base() { }

		public NCMBException(Exception error) : base(error.Message, error) { m_ErrorMessage = error.Message; }

		public NCMBException(string message) : base(message) { m_ErrorMessage = message; }

		internal NCMBException(string errorCode, string message) : base(message)
		{
			ErrorCode = errorCode;
			m_ErrorMessage = message;
		}
	}
}
