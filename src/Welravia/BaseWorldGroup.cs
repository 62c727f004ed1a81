/*
 * Subclass adding nothing to BaseWorldGroupBase; it keeps that type's JSON behavior.
 */
namespace Welravia {
    public class BaseWorldGroup : BaseWorldGroupBase {
    }
}
