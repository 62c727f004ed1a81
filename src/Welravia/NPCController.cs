namespace Welravia
{
    public partial class NPCController : NPCControllerBase
    {
    }
}
