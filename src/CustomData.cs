using System;

/// <summary>
/// A custom block made from the user's images: PNG bytes of its look and alternate look, and its type number.
/// </summary>
[Serializable]
public class CustomData
{
    public string name;
    public byte[] normal;
    public byte[] alt;
    public int type;
}
