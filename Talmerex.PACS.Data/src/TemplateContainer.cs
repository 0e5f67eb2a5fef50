/*
 * Plain data holder for a template's language, readiness flags and subject.
 */
namespace Talmerex.PACS.Data
{
    public class TemplateContainer
    {
        public int LanguageId { get; set; }
        public bool IsReady { get; set; }
        public bool HasMessageToBeSend { get; set; }
        public string Subject { get; set; }
    }
}
