namespace Talmerex.PACS.Data
{
    using System;
using System.ComponentModel;
using System.Xml.Serialization;

    /// <summary>
    /// Localized texts of a standard offer for one language.
    /// </summary>
    public class StandardOffersLanguageLink
    {
        /// <summary>
        /// Gets or sets DescriptionText.
        /// </summary>
        public string DescriptionText { get; set; }

        /// <summary>
        /// Gets or sets Id.
        /// </summary>
      public int Id { get; set; }

        /// <summary>
        /// Gets or sets StandardOffersId.
        /// </summary>
      public int StandardOffersId { get; set; }

        /// <summary>
        /// Gets or sets LanguageId.
        /// </summary>
      public int LanguageId { get; set; }

        /// <summary>
        /// Gets or sets DisplayName.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
      public string Description { get; set; }

        /// <summary>
        /// Gets or sets DescriptionPage.
        /// </summary>
      public string DescriptionPage { get; set; }

        /// <summary>
        /// Gets or sets BottomPage.
        /// </summary>
      public string BottomPage { get; set; }

        /// <summary>
        /// Gets or sets UrlImage.
        /// </summary>
      public string UrlImage { get; set; }

        /// <summary>
        /// Gets or sets UrlVideo.
        /// </summary>
      public string UrlVideo { get; set; }

        /// <summary>
        /// Gets or sets UnsupportedCountryMsg.
        /// </summary>
      public string UnsupportedCountryMsg { get; set; }

        /// <summary>
        /// Gets or sets ModificationDateTime.
        /// </summary>
      public DateTime ModificationDateTime { get; set; }

        /// <summary>
        /// Gets or sets Language.
        /// </summary>
      public virtual Language Language { get; set; }

        /// <summary>
        /// Gets or sets LanguageQuickName.
        /// </summary>
      public string LanguageQuickName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets StandardOffer.
        /// </summary>
      public virtual StandardOffer StandardOffer { get; set; }
    }
}
