/*
 * Stores a logged error in the Error table, with its time, message, stack trace and an optional
 * patient id, under an author via AuteurEntity. IsTimeOut treats the error as a network or timeout
 * failure when ErrorMsg contains any one of a fixed set of message fragments. The fragments are
 * private constants, gathered into a new list on each call to GetTimeOutErrorMessages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	[Table("Error")]
	public class Error : AuteurEntity<Error>
	{
		#region Timeout constants
		/// <summary>
		/// Each fragment is matched as a case-sensitive substring of ErrorMsg, so a longer message
		/// that embeds one still counts. Editing a fragment's text changes which errors are classed
		/// as timeouts.
		/// </summary>
		private const string NameResolutionFailure = "NameResolutionFailure";
		private const string TimedOut = "Timed out waiting for response from server";
		private const string ReceiveFailure = "Error getting response stream(ReadDone1): ReceiveFailure";
		private const string ConnectionResetByPeer = "Connection reset by peer";
		private const string ConnectFailure = "ConnectFailure";
		private const string UnableToWriteDataToTransportConnection = "Unable to write data to the transport connection";
		private const string NetworkIsUnreachable = "Network is unreachable";
		private const string ErrorOccuredWhileSendingRequest = "An error occurred while sending the request";
		private const string TaskWasCanceled = "A task was canceled";
		private const string NetworkSubsystemIsDown = "Network subsystem is down";
		private const string UnableToReadDataFromTransportConnection = "Unable to read data from the transport connection";
		private const string CallToSspiFailed = "A call to SSPI failed";
		private const string NoRouteToHost = "No route to host";
		private const string TheOperationHasTimedOut = "The operation has timed out";

		private const string TheSocketIsNotConnected = "The socket is not connected";
		private const string TheSocketHasBeenShutDown = "The socket has been shut down";

		#endregion

		[PrimaryKey]
		public Guid ErrorId { get; set; }

		[Ignore]
		public override Guid Id 
		{
			get { return ErrorId; }
			set { ErrorId = value; } 
		}

		public DateTime ErrorDt { get; set; }

		public string ErrorMsg { get; set; }

		public string StackTrace { get; set; }

		public Guid? PatientId { get; set; }

		/// <summary>
		/// Builds a fresh list on every call. The order decides only which fragment matches first,
		/// not the result.
		/// </summary>
		private static IEnumerable<string> GetTimeOutErrorMessages()
		{
			List<string> searchList = new List<string>();
			searchList.Add(NameResolutionFailure);
			searchList.Add(TimedOut);
			searchList.Add(ReceiveFailure);
			searchList.Add(ConnectionResetByPeer);
			searchList.Add(ConnectFailure);
			searchList.Add(UnableToWriteDataToTransportConnection);
			searchList.Add(NetworkIsUnreachable);
			searchList.Add(ErrorOccuredWhileSendingRequest);
			searchList.Add(TaskWasCanceled);
			searchList.Add(NetworkSubsystemIsDown);
			searchList.Add(UnableToReadDataFromTransportConnection);
			searchList.Add(CallToSspiFailed);
			searchList.Add(NoRouteToHost);
			searchList.Add(TheOperationHasTimedOut);
			searchList.Add(TheSocketIsNotConnected);
			searchList.Add(TheSocketHasBeenShutDown);

			return searchList;
		}

		public bool IsTimeOut()
		{
			// Any stops at the first fragment found. For example, "WebException: ConnectFailure
			// (refused)" contains ConnectFailure and gives true, while an empty message gives
			// false. ErrorMsg must be non-null, because Contains is called on it.
			return GetTimeOutErrorMessages().Any(s => ErrorMsg.Contains(s));
		}
	}
}
