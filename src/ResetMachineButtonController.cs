/*
 * Adds nothing to BasePopupButtonController; all its behaviour comes from that base class.
 */
using UnityEngine;

public class ResetMachineButtonController : BasePopupButtonController
{
}
