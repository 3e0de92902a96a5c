/*
 * Property attribute with no data of its own; it only marks fields.
 */
using UnityEngine;

namespace PrineRex.Config
{
    public class ConfigIDAttribute : PropertyAttribute
    {
    }
}
