/*
 * Cell-size units, with the same members in the same order as PCM_GridCreateParams.CellUnits, so
 * their values agree.
 */
namespace Autodesk.Gis.Map.PointCloud.Manager
{
    public enum CellUnits
    {
        Meters,
        ApproximateFeet,
        USSurveyFeet,
        FeetInches
    }
}
