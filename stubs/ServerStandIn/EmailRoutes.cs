// Stand-in: replaces the vendor's notification e-mail API used by NotificationEmailRuntime (POST api/email/sendemail).
using System.Net.Mail;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Talmerex.Notification.Email.Common.Helper;
using Talmerex.Notification.Email.Common.Manager;
using Talmerex.Notification.Email.Common.Model;

namespace ServerStandIn;

public static class EmailRoutes
{
    /// <summary>
    /// Writes each accepted e-mail as {id}.eml into STANDIN_OUTBOX_DIR (default {STANDIN_DATA_DIR}/outbox) and logs the
    /// requests under {STANDIN_DATA_DIR}/Logs. Answers 401 unless the Basic token's SecretKeyApi equals
    /// STANDIN_SECRET_KEY_API (default: the key built into NotificationEmailRuntime).
    /// </summary>
    public static void MapEmailRoutes(this WebApplication app)
    {
        var dataDir = app.Configuration["STANDIN_DATA_DIR"] ?? Path.Combine(Path.GetTempPath(), "ServerStandIn");
        var outbox = app.Configuration["STANDIN_OUTBOX_DIR"] ?? Path.Combine(dataDir, "outbox");
        var secretKeyApi = app.Configuration["STANDIN_SECRET_KEY_API"] ?? "YOUR_SECRET_KEY_API";
        LogHelper.ContentRootPath = dataDir;

        app.MapPost("/api/email/sendemail", (HttpRequest http, EmailCapsulesMessage capsule) =>
        {
            if (!Authorized(http, secretKeyApi)) return Results.Unauthorized();
            if (!Guid.TryParse(http.Headers[Constant.REQUESTID_HEADER_NAME], out var requestId)) return Results.BadRequest();

            var context = new NotificationContextRequest { RequestId = requestId };
            try
            {
                var request = NotificationEmailCapsulesManager.Decrypt<NotificationEmailRequest>(requestId, capsule);
                request.Validate();
                var id = WriteEml(request, outbox);
                LogHelper.LogWrite(LogLevel.Information, context, $"sendemail: wrote {id}.eml", new EventId(0, "sendemail"));
                return Results.Ok(NotificationEmailResponseBase<EmailCapsulesMessage>.Success(
                    NotificationEmailCapsulesManager.Encrypt(requestId, new NotificationEmailResponse("E-mail sent.", [id], true))));
            }
            catch (Exception ex) when (ex is ArgumentException or FormatException)
            {
                LogHelper.LogWrite(LogLevel.Warning, context, $"sendemail: rejected: {ex.Message}", new EventId(1, "sendemail"));
                return Results.BadRequest(NotificationEmailResponseBase<EmailCapsulesMessage>.Failure(
                    NotificationEmailCapsulesManager.Encrypt(requestId, new NotificationEmailResponse(ex.Message, null, false))));
            }
        });
    }

    private static bool Authorized(HttpRequest http, string secretKeyApi)
    {
        try
        {
            var token = http.Headers.Authorization.ToString()["Basic ".Length..];
            return JsonConvert.DeserializeObject<NotificationEmailAuthorizationTokens>(EncryptionHelper.DecryptFIPSCompliance(token))?.SecretKeyApi == secretKeyApi;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Building the message checks the addresses (FormatException). SmtpClient names the file itself, so it writes into
    /// a folder of its own that is then emptied into the outbox under the e-mail's id.
    /// </summary>
    private static string WriteEml(NotificationEmailRequest request, string outbox)
    {
        using var mail = new MailMessage { From = new MailAddress(request.From, request.FromDisplayName), Subject = request.Subject, Body = request.Body, IsBodyHtml = request.IsHtml };
        request.To.ForEach(mail.To.Add);
        foreach (var a in request.Attachments)
        {
            var attachment = new Attachment(new MemoryStream(a.Content), a.FileName, FileHelper.GetMediaType(a.Content)) { ContentId = a.ContentId };
            attachment.ContentDisposition!.Inline = a.IsInline;
            mail.Attachments.Add(attachment);
        }

        var id = Guid.NewGuid().ToString("N");
        var pickup = Directory.CreateDirectory(Path.Combine(outbox, "." + id)).FullName;
        using (var smtp = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = pickup })
        {
            smtp.Send(mail);
        }
        File.Move(Directory.GetFiles(pickup).Single(), Path.Combine(outbox, id + ".eml"));
        Directory.Delete(pickup);
        return id;
    }
}
