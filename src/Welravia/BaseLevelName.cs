/*
 * Subclass adding nothing to BaseLevelNameBase; it keeps that type's JSON behavior.
 */
namespace Welravia {
    public class BaseLevelName : BaseLevelNameBase {
    }
}
