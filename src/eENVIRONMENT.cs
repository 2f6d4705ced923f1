/// <summary>
/// Environments of the asynchronously loaded meshes, in the order of cSectionsManager.eEnvironment,
/// plus CITIES, whose meshes the asset manager never loads. TOTAL sizes the per-environment arrays.
/// </summary>
public enum eENVIRONMENT
{
    JUNGLE,
    TOWN,
    SNOW,
    BASE,
    CITIES,
    TOTAL
}
