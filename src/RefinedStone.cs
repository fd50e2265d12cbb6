/*
 * Prop with no overrides: each hook keeps the base behavior.
 */
using UnityEngine;

public class RefinedStone : Prop {
}
