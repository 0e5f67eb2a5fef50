namespace Talmerex.PACS.Data
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Track Client represent client defined by tracking svc.
    /// </summary>
    public class Track_Client
    {
        /// <summary>
        /// Track Client Statistic for product
        /// </summary>
        public ClientTypeEnum ClientType
        {
            // Typed view over ClientTypeEnum; the integer column is what gets stored, and an
            // unmapped integer is cast through unchecked.
            get => (ClientTypeEnum)this.ClientTypeEnum;
            set => this.ClientTypeEnum = (int)value;
        }

        /// <summary>
        /// Gets or sets UseCaseDetails.
        /// </summary>
        public Dictionary<string, string> UseCaseDetails { get; set; }

        /// <summary>
        /// Navigation collections start empty so entries can be added without a null check.
        /// </summary>
        public Track_Client()
        {
            this.Track_EventLog = new HashSet<Track_EventLog>();
            this.Track_DataEntry = new HashSet<Track_DataEntry>();
        }

        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets TrackComputerId.
        /// </summary>
        public Guid TrackComputerId { get; set; }

        /// <summary>
        /// Gets or sets ProductVersionId.
        /// </summary>
        public int ProductVersionId { get; set; }

        /// <summary>
        /// Gets or sets VariableKey.
        /// </summary>
        public string VariableKey { get; set; }

        /// <summary>
        /// Gets or sets KeyLicenceInfoId.
        /// </summary>
        public int? KeyLicenceInfoId { get; set; }

        /// <summary>
        /// Gets or sets LeadId.
        /// </summary>
        public int? LeadId { get; set; }

        /// <summary>
        /// Gets or sets CreateDate.
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Gets or sets InstallDate.
        /// </summary>
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// Gets or sets LastActivities.
        /// </summary>
        public DateTime LastActivities { get; set; }

        /// <summary>
        /// Gets or sets LastUpdate.
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Gets or sets UsingDuration.
        /// </summary>
        public long UsingDuration { get; set; }

        /// <summary>
        /// Gets or sets UsingFrequency.
        /// </summary>
        public int UsingFrequency { get; set; }

        /// <summary>
        /// Gets or sets EventStatus.
        /// </summary>
        public int EventStatus { get; set; }

        /// <summary>
        /// Gets or sets IPAddress.
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Gets or sets UnInstallDatetime.
        /// </summary>
        public DateTime? UnInstallDatetime { get; set; }

        /// <summary>
        /// Gets or sets ClientTypeEnum.
        /// </summary>
        public int ClientTypeEnum { get; set; }

        /// <summary>
        /// Gets or sets OldClientIdentifier.
        /// </summary>
        public Guid? OldClientIdentifier { get; set; }

        /// <summary>
        /// Gets or sets Score.
        /// </summary>
        public int Score { get; set; }

        /// <summary>
        /// Gets or sets ScoreDescription.
        /// </summary>
        public string ScoreDescription { get; set; }

        /// <summary>
        /// Gets or sets ScoreProfile.
        /// </summary>
        public int ScoreProfile { get; set; }

        /// <summary>
        /// Gets or sets IsNotified.
        /// </summary>
        public bool IsNotified { get; set; }

        /// <summary>
        /// Gets or sets KeyLicenceInfo.
        /// </summary>
        public virtual KeyLicenceInfo KeyLicenceInfo { get; set; }

        /// <summary>
        /// Gets or sets Lead.
        /// </summary>
        public virtual Lead Lead { get; set; }

        /// <summary>
        /// Gets or sets ProductVersion.
        /// </summary>
        public virtual ProductVersion ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets Track_EventLog.
        /// </summary>
        public virtual ICollection<Track_EventLog> Track_EventLog { get; set; }

        /// <summary>
        /// Gets or sets Track_DataEntry.
        /// </summary>
        public virtual ICollection<Track_DataEntry> Track_DataEntry { get; set; }

        /// <summary>
        /// Gets or sets Track_Computer.
        /// </summary>
        public virtual Track_Computer Track_Computer { get; set; }
    }
}
