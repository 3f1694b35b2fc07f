/*
 * Clipboard helpers that touch no clipboard: ImportString always returns an empty string, and
 * ExportString ignores its argument.
 */
using UnityEngine;

/// <summary>システムのクリップボードを操作するユーティリティクラス</summary>
public static class CClipboard
{
    /// <summary>インポート文字列</summary>
    public static string ImportString()
    {
        return string.Empty;
    }

    public static void ExportString(string exportString)
    {
    }
};
