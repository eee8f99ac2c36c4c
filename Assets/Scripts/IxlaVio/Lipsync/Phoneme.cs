/*
 * Mouth shapes for lip sync, grouping speech sounds, plus a rest pose.
 */
namespace IxlaVio.Lipsync
{
    public enum Phoneme
    {
        AI = 0,
        E = 1,
        U = 2,
        O = 3,
        CDGKNRSThYZ = 4,
        FV = 5,
        L = 6,
        MBP = 7,
        WQ = 8,
        Rest = 9,
    }
}
