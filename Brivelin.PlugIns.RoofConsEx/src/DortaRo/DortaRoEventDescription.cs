/*
 * Event descriptions: nothing (0) and finishedCutNcElements (1).
 */
namespace DortaRo
{
    public enum DortaRoEventDescription
    {
        nothing,
        finishedCutNcElements,
    }
}
