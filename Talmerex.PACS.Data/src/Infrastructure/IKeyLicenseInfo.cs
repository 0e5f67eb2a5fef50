using Talmerex.PACS.Data.Models;
using System.Collections.Generic;

namespace Talmerex.PACS.Data.Infrastructure
{
  /// <summary>
  /// Operations on licence key requests.
  /// </summary>
  public interface IKeyLicenseInfo
  {

    /// <summary>
    /// Find similar requests for an another request
    /// Usefull for merging request
    /// </summary>
    /// <param name="request">request for a key generation or for a trial key</param>
    /// <returns>List of similar key request</returns>
    PACSList<KeyLicenceInfo> FindSimilarRequests(KeyLicenceInfo request);

    /// <summary>
    /// De Activate a license key
    /// </summary>
    /// <param name="request"></param>
    void DeActivateLicense(KeyLicenceInfo request);

    /// <summary>
    /// Generate a key or a trial key for a request
    /// </summary>
    /// <param name="request">Request for a key generation or for a trial key</param>
    /// <returns></returns>
    KeyLicenceInfo Generatekey(KeyLicenceInfo request);

    /// <summary>
    /// Get a Request The license code
    /// </summary>
    /// <param name="licenseKey"></param>
    /// <returns></returns>
    KeyLicenceInfo GetByLicenseKey(string licenseKey);

    /// <summary>
    /// Get a Request from a local PACS Identifier
    /// </summary>
    /// <param name="localId"></param>
    /// <returns></returns>
    KeyLicenceInfo GetByLicenseKeyByLocalId(string localId);

    /// <summary>
    /// Get a list of Request by criteria
    /// </summary>
    /// <param name="criterias"></param>
    /// <returns></returns>
    PACSList<KeyLicenceInfo> GetBySearchCriteria(Dictionary<RequestSearchCriteria, string> criterias);

    /// <summary>
    /// Revokes a LicenseCode: if this is a Key, remove quantity from software,
    /// if this is a trial key, just revoke it
    /// </summary>
    /// <param name="request">Request for a key generation or for a trial key</param>
    void RevokeKey(KeyLicenceInfo request);

    /// <summary>
    /// Sets a LicenseCode as rejected
    /// </summary>
    /// <param name="request">Request for a key generation or for a trial key</param>
    void RejectRequest(KeyLicenceInfo request);

    /// <summary>
    /// Defines a new comment for a request
    /// </summary>
    /// <param name="comment">the new comment</param>
    /// <returns>the request itself</returns>
    KeyLicenceInfo ModifyComment(string comment);
  }

}
