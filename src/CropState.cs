/// <summary>
/// Crop growth stages numbered from 0; Count equals the number of stages, 5.
/// </summary>
public enum CropState
{
    WaitSeeding = 0,
    Seeding,
    Growing,
    Riped,
    StopGrowing,
    Count,
}
