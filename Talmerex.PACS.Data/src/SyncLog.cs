namespace Talmerex.PACS.Data
{
    using System;

    /// <summary>
    /// SyncLog Entity.
    /// </summary>
    public class SyncLog
    {

        /// <summary>
        /// The error enumeration for import progress log
        /// </summary>
        [System.Flags]
        public enum Error
        {
            /// <summary>
            /// The company does not exists
            /// </summary>
            Company = 1
        }

        /// <summary>
        /// Gets or sets WrongDeal.
        /// </summary>
        public bool WrongDeal { get; set; }

        /// <summary>
        /// Gets or sets WrongMainContact.
        /// </summary>
        public bool WrongMainContact { get; set; }

        /// <summary>
        /// Gets or sets WrongLanguage.
        /// </summary>
        public bool WrongLanguage { get; set; }

        /// <summary>
        /// Gets or sets WrongCountry.
        /// </summary>
        public bool WrongCountry { get; set; }

        /// <summary>
        /// Gets or sets WrongEntityId.
        /// </summary>
        public bool WrongEntityId { get; set; }

        /// <summary>
        /// Gets or sets IsExist.
        /// </summary>
        public bool IsExist { get; set; }

        /// <summary>
        /// Gets a value indicating whether HasError.
        /// </summary>
        public bool HasError
        {
            // Any non-zero error value counts as an error, whatever flags are set.
            get
            {
                return this.ErrorEnum != 0;
            }
        }

        /// <summary>
        /// Define Company but don't throw anything.
        /// </summary>
        /// <param name="companyId">CompanyId value could be null or non valid
        /// </param>
        public void DefineCompany(int companyId)
        {
        }

        /// <summary>
        /// Define Company but don't throw anything.
        /// </summary>
        /// <param name="companyId">CompanyId value could be null or non valid
        /// </param>
        public void DefineCompany(int? companyId)
        {
        }

        /// <summary>
        /// Define delivery Company but don't throw anything.
        /// </summary>
        /// <param name="companyId">CompanyId value could be null or non valid
        /// </param>
        public void DefineCompanyDelivery(int? companyId)
        {
        }

        /// <summary>
        /// Define main contact but don't throw anything.
        /// </summary>
        /// <param name="contactId">Contact id value could be null or non valid
        /// </param>
        public void DefineMainContact(int? contactId, bool p)
        {
        }

        /// <summary>
        /// Define deal but don't throw anything.
        /// </summary>
        /// <param name="dealId">Deal id value could be null or non valid
        /// </param>
        public void DefineDeal(int? dealId, bool p)
        {
        }

        /// <summary>
        /// Define technical contact but don't throw anything.
        /// </summary>
        /// <param name="contactId">Contact id value could be null or non valid
        /// </param>
        public void DefineTechnicalContact(int? contactId)
        {
        }

        /// <summary>
        /// Define delivery contact but don't throw anything.
        /// </summary>
        /// <param name="contactId">Contact id value could be null or non valid
        /// </param>
        public void DefineDeliveryContact(int? contactId)
        {
        }

        /// <summary>
        /// Define legal contact but don't throw anything.
        /// </summary>
        /// <param name="contactId">Contact id value could be null or non valid
        /// </param>
        public void DefineLegalContact(int? contactId)
        {
        }

        /// <summary>
        /// Define main contact but don't throw anything.
        /// </summary>
        /// <param name="contactId">Contact id value could be null or non valid
        /// </param>
        public void DefineMainContact(int? contactId)
        {
        }

        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        public int Id { get; set; }

         /// <summary>
        /// Gets or sets entity type.
        /// </summary>
        public int EntityTypeEnum { get; set; }

         /// <summary>
        /// Gets or sets PacsId.
        /// </summary>
        public int PacsId { get; set; }

        /// <summary>
        /// Gets or sets CommenceId.
        /// </summary>
        public string CommenceId { get; set; }

          /// <summary>
        /// Gets or sets Log Event.
        /// </summary>
        public int EventEnum { get; set; }


            /// <summary>
        /// Gets or sets Title.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets Message.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Gets or sets ErrorEnum.
        /// </summary>
        public int ErrorEnum { get; set; }

           /// <summary>
        /// Gets or sets  createdate.
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
