/*
 * Enumerates four serializable modes, with fixed integer values zero to three.
 */
using System;

[Serializable]
public enum MovementTransferOnJump
{
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
