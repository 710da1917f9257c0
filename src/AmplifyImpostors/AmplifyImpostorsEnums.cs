/// <summary>
/// Option enumerations for impostor baking settings. DeferredBuffers and OverrideMask are flag sets
/// whose members are distinct powers of two, so several members can be OR-ed into one value and
/// each one tested with a bitwise AND.
/// </summary>
[System.Flags]
public enum DeferredBuffers
{
    AlbedoAlpha = 1,
    SpecularSmoothness = 2,
    NormalDepth = 4,
    EmissionOcclusion = 8,
}

public enum ImageFormat
{
    PNG = 0,
    TGA = 1,
}

public enum ImpostorType
{
    Spherical = 0,
    Octahedron = 1,
    HemiOctahedron = 2,
}

[System.Flags]
public enum OverrideMask
{
    OutputToggle = 1,
    NameSuffix = 2,
    RelativeScale = 4,
    ColorSpace = 8,
    QualityCompression = 16,
    FileFormat = 32,
}

public enum RenderingMaps
{
    Standard = 0,
    Custom = 1,
}

public enum TextureChannels
{
    RGBA = 0,
    RGB = 1,
}

/// <summary>
/// The numeric values do not follow strength: Low is 3, after High at 2, so comparing these values
/// by number does not rank compression.
/// </summary>
public enum TextureCompression
{
    None = 0,
    Normal = 1,
    High = 2,
    Low = 3,
}

/// <summary>
/// The members double from 1 to 8, so each value is a power-of-two factor rather than a sequential
/// index.
/// </summary>
public enum TextureScale
{
    Full = 1,
    Half = 2,
    Quarter = 4,
    Eighth = 8,
}

namespace AmplifyImpostors
{
    public enum CutMode
    {
        Automatic = 0,
        Manual = 1,
    }

    public enum FolderMode
    {
        RelativeToPrefab = 0,
        Global = 1,
    }

    /// <summary>
    /// Seven strategies with values 0 to 6; the last three refer to a chosen LOD level rather than
    /// a fixed position.
    /// </summary>
    public enum LODReplacement
    {
        DoNothing = 0,
        ReplaceCulled = 1,
        ReplaceLast = 2,
        ReplaceAllExceptFirst = 3,
        ReplaceSpecific = 4,
        ReplaceAfterSpecific = 5,
        InsertAfter = 6,
    }
}
