// Stand-in for the NativeShare plug-in: a share is recorded and logged, no share sheet opens; not the vendor's code.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    public static readonly List<NativeShare> Shared = new List<NativeShare>();
    static NativeShare() => UnityHost.OnReset += Shared.Clear;

    public readonly List<string> Files = new List<string>();
    public string Text { get; private set; } = "";

    public NativeShare AddFile(string filePath, string mime = null) { if (!string.IsNullOrEmpty(filePath)) Files.Add(filePath); return this; }
    public NativeShare SetText(string text) { Text = text ?? ""; return this; }

    public void Share()
    {
        Shared.Add(this);
        Debug.Log("[NativeShare] " + Text + " " + string.Join(", ", Files));
    }
}
