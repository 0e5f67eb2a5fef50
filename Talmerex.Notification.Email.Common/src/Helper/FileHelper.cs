/*
 * Picks a MIME type for byte content, either by sniffing the leading signature bytes or by mapping
 * a file-name extension. GetMediaType checks fixed signatures in order and the first match wins.
 * If none matches, it searches the start of the content, read as text, for an SVG tag, and
 * otherwise falls back to application/octet-stream.
 */
using System;
using System.Text;

namespace Talmerex.Notification.Email.Common.Helper;

public static class FileHelper
{
    /// <summary>
    /// Each check tests the array length before indexing, so short arrays never go out of range.
    /// Null or empty content goes straight to the generic type.
    /// </summary>
    public static string GetMediaType(byte[] content)
    {
        if (content == null || content.Length == 0)
            return "application/octet-stream";

        // --- RASTER IMAGES ---

        // PNG: 89 50 4E 47 0D 0A 1A 0A
        if (content.Length >= 8 &&
            content[0] == 0x89 && content[1] == 0x50 && content[2] == 0x4E && content[3] == 0x47 &&
            content[4] == 0x0D && content[5] == 0x0A && content[6] == 0x1A && content[7] == 0x0A)
            return "image/png";

        // JPEG: FF D8 FF
        if (content.Length >= 3 &&
            content[0] == 0xFF && content[1] == 0xD8 && content[2] == 0xFF)
            return "image/jpeg";

        // GIF: 47 49 46 38 37/39 61
        if (content.Length >= 6 &&
            content[0] == 0x47 && content[1] == 0x49 && content[2] == 0x46 && content[3] == 0x38 &&
            (content[4] == 0x37 || content[4] == 0x39) && content[5] == 0x61)
            return "image/gif";

        // BMP: 42 4D
        if (content.Length >= 2 &&
            content[0] == 0x42 && content[1] == 0x4D)
            return "image/bmp";

        // --- DOCUMENTS ---

        // PDF: 25 50 44 46
        if (content.Length >= 4 &&
            content[0] == 0x25 && content[1] == 0x50 && content[2] == 0x44 && content[3] == 0x46)
            return "application/pdf";

        // ZIP (and DOCX/XLSX/OOXML): 50 4B 03 04
        if (content.Length >= 4 &&
            content[0] == 0x50 && content[1] == 0x4B && content[2] == 0x03 && content[3] == 0x04)
            return "application/zip";

        // --- SVG / TEXT DETECTION ---
        // Convert start of the file into text to spot XML tags
        string strSignature = Encoding.UTF8.GetString(content, 0, Math.Min(content.Length, 256)).TrimStart();
        // Only the first 256 bytes are decoded, so an SVG whose tag starts later, e.g. after a
        // long XML comment, falls through to the generic type. The match ignores case.
        if (strSignature.Contains("<svg", StringComparison.OrdinalIgnoreCase))
            return "image/svg+xml";

        return "application/octet-stream";
    }

    public static string GetMediaTypeFromFileName(string fileName)
    {
        // Path.GetExtension includes the dot and returns only the last extension, e.g.
        // report.tar.zip gives .zip, and lower-casing lets .PNG match. A null name gives null,
        // which falls to the default arm, as does a name with no extension.
        string? extension = System.IO.Path.GetExtension(fileName)?.ToLowerInvariant();

        // Unlike content sniffing, this maps .docx, .xlsx and .pptx to their Office types, whereas
        // GetMediaType reports such files as application/zip.
        return extension switch
        {
            ".png" => "image/png",
            ".jpg" => "image/jpeg",
            ".jpeg" => "image/jpeg",
            ".gif" => "image/gif",
            ".bmp" => "image/bmp",
            ".svg" => "image/svg+xml",
            ".pdf" => "application/pdf",
            ".txt" => "text/plain",
            ".htm" or ".html" => "text/html",
            ".xml" => "application/xml",
            ".json" => "application/json",
            ".zip" => "application/zip",
            ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ".pptx" => "application/vnd.openxmlformats-officedocument.presentationml.presentation",
            _ => "application/octet-stream"
        };
    }
}
