/*
 * Subclass adding nothing to BaseLevelGroupBase; it keeps that type's JSON behavior.
 */
namespace Welravia {
    public class BaseLevelGroup : BaseLevelGroupBase {
    }
}
