/*
 * Exception that carries an HTTP status code and a list of error code/message pairs; the
 * convenience constructors chain into the list-taking one, which passes the first entry's text to
 * the base exception message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;

namespace OneApp.RestService
{
	[Serializable]
	public class APIException : Exception
	{
		public HttpStatusCode HttpStatusCode { get; set; }

		public List<ErrorMessage> ErrorMessages { get; set; }

		public APIException()
			: this(string.Empty){}

		/// <summary>
		/// The status is set to HttpStatusCode.OK and the entry's code to empty.
		/// </summary>
		public APIException(string message)
			: this(HttpStatusCode.OK, new List<ErrorMessage> { new ErrorMessage{Code = string.Empty, Message = message} }){}

		public APIException(HttpStatusCode httpStatusCode, string errorCode, string errorMessage)
			: this(httpStatusCode, new List<ErrorMessage> { new ErrorMessage{ Code = errorCode ,Message = errorMessage} }){}

		/// <summary>
		/// The list needs at least one entry, because element zero is read before the body runs.
		/// </summary>
		public APIException(HttpStatusCode httpStatusCode, List<ErrorMessage> errorMessage)
			: base(errorMessage[0].Message)
		{
            ErrorMessages = errorMessage;
			HttpStatusCode = httpStatusCode;
		}

		/// <summary>
		/// HttpStatusCode stays at its default and ErrorMessages stays null here.
		/// </summary>
		public APIException(string message, Exception innerException)
			: base(message, innerException){}

		protected APIException(SerializationInfo info, StreamingContext context)
			: base(info, context){}
	}
}
