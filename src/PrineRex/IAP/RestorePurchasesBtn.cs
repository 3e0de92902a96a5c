/*
 * Plain tap button view that the restore mediator binds to.
 */
using PrineRex.Strange;

namespace PrineRex.IAP
{
	public class RestorePurchasesBtn : TapButton { }
}
