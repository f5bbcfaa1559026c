/*
 * How an effect is placed when it spawns. FX_Position only stores a mode; no code reads it.
 */
namespace MagicalFX
{
    public enum SpawnMode
    {
        Default
    }
}
