using System;

namespace Talmerex.PACS.Data
{
	/// <summary>
	/// Specifies the product version online status.
	/// </summary>
	public enum OnlineStatus
	{
		/// <summary>
		/// No web link
		/// </summary>
		Not_Online = 1, // 00001
		/// <summary>
		/// Publish request
		/// </summary>
		Request_Publish = 2,    // 00010
		/// <summary>
		/// Web link with archived product
		/// </summary>
		Online = 3,    //00011
		/// <summary>
		/// Remove request
		/// </summary>
		Request_Remove = 4, //00100
		/// <summary>
		/// Web link with not archived product
		/// </summary>
		Online_Requested = 5,    //00101
		/// <summary>
		/// Convert To Pdf Request
		/// </summary>
		Request_PDF = 6    //00110
	}
}
