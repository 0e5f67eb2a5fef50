namespace Talmerex.PACS.Data
{
    /// <summary>The template language.</summary>
    public sealed class TemplateLanguage
    {
        /// <summary>Initializes a new instance of the <see cref="TemplateLanguage"/> class.</summary>
        /// <param name="emailMarketingTemplateId">The template id.</param>
        /// <param name="languageId">The language.</param>
        public TemplateLanguage(string emailMarketingTemplateId, int languageId)
        {
            this.EmailMarketingTemplateId = emailMarketingTemplateId;
            // The int is cast without a range check, so a number with no named member is kept as a
            // raw enum value.
            this.Language = (EmailMarketingLanguage)languageId;
        }

        /// <summary>Gets or sets the template id.</summary>
        public string EmailMarketingTemplateId { get; set; }

        /// <summary>Gets or sets the Language.</summary>
        public EmailMarketingLanguage Language { get; set; }
    }
}
