/*
 * Plain tap button view that the double-gift mediator binds to.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class GiftDoubleButton : TapButton {}
}
