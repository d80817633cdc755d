/*
 * Declares two contracts for an implementing class to supply: one for awaitable message boxes,
 * confirmations, text prompts, clipboard access and a start/stop pair, and one exposing fixed font
 * sizes. Shared code depends only on these signatures, so every dialog and prompt is awaited
 * rather than blocking.
 */
using System.Threading.Tasks;

namespace AvaCommon
{
    public interface I_InnerPlatform
    {
        Task MsgBox_Hata(string mesaj, string? baslik = null);
        Task MsgBox_Warning(string mesaj, string? baslik = null);
        Task MsgBox_Basit(string msj, string? baslik = null);
        /// <summary>
        /// The bool result carries the user's answer, so callers branch on it after awaiting.
        /// </summary>
        Task<bool> MsgBox_WasYesClicked(string msj, string? baslik = null);
        Task<bool> MsgBox_Confirm_SaveToExcel(string? msg = null);
        Task<bool> MsgBox_Confirm_Clear(string? msg = null);
        /// <summary>
        /// Prompts return the entered text; data_default is null when omitted.
        /// </summary>
        Task<string> fn_PromptInput(string title, string? data_default = null);
        Task<string> fn_PromptMultiline(string title, string? data_default = null);
        Task<string> fn_PromptPassword(string title);
        Task<string> Clipboard_GetText();
        Task Clipboard_SetText(string text);
        /// <summary>
        /// Start and Stop are separate calls, so a caller that starts must later await Stop.
        /// </summary>
        Task fnBeklePenceresi_Start(string? yazi = null);
        Task fnBeklePenceresi_Stop();
    }


    public interface I_FontSizes
    {
        /// <summary>
        /// Get-only doubles: consumers read sizes but cannot change them here.
        /// </summary>
        double FontSize_Heading0 { get; }
        double FontSize_Heading1 { get; }
        double FontSize_Heading2 { get; }
        double FontSize_Heading3 { get; }
        double FontSize_Heading4 { get; }

        double FontSize_NormalText { get; }

        double FontSize_Large30 { get; }
        double FontSize_Large32 { get; }
        double FontSize_Large36 { get; }
        double FontSize_Large40 { get; }
        double FontSize_Large48 { get; }
        double FontSize_Small10 { get; }
        double FontSize_MenuFontIcon_Large { get; }
        double FontSize_MenuFontIcon_Large2 { get; }
        double FontSize_MenuFontIcon_Small { get; }
    }
}
