/*
 * Shows a chosen NDI (network video) source as the control's background preview. Setting
 * SourceFullName stores the text, with null turned into an empty string. Outside the designer, it
 * splits a "Computer (Source)" name and hands both parts to SetBackgroundSource at the lowest
 * receive bandwidth.
 */
using System.ComponentModel;
using BrineTra;

namespace JalteTec.Controls;

[ToolboxItem(true)]
[DesignTimeVisible(true)]
[DesignerCategory("Code")]
[Description("QUARILIX NDI preview control for viewing a selected NDI source.")]
public class QUARILIXNdiPreviewControl : CompositePreviewControl
{
    private string _sourceFullName = "";

    [Category("QUARILIX")]
    [Description("NDI source name in the format Computer (Source).")]
    [DefaultValue("")]
    public string SourceFullName
    {
        get => _sourceFullName;
        set
        {
            _sourceFullName = value ?? "";
            // Names that fail to split are kept but start no preview.
            if (!IsInDesigner() && TrySplitNdiSourceName(_sourceFullName, out var computerName, out var sourceName))
            {
                SetBackgroundSource(computerName, sourceName, NDIlib.recv_bandwidth_e.recv_bandwidth_lowest);
            }
        }
    }

    private static bool TrySplitNdiSourceName(string fullName, out string computerName, out string sourceName)
    {
        computerName = "";
        sourceName = "";

        var openParen = fullName.IndexOf('(');
        var closeParen = fullName.LastIndexOf(')');
        // The name needs text before the first '(' and a ')' after it. For example, "STUDIO (Cam
        // 1)" gives "STUDIO" and "Cam 1", while "(Cam 1)" or "STUDIO Cam" return false.
        if (openParen <= 0 || closeParen <= openParen)
        {
            return false;
        }

        computerName = fullName.Substring(0, openParen).Trim();
        sourceName = fullName.Substring(openParen + 1, closeParen - openParen - 1).Trim();
        // Parts that are blank after trimming also fail, as in "STUDIO ( )".
        return computerName.Length > 0 && sourceName.Length > 0;
    }
}
