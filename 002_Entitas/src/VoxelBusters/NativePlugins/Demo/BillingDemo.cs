/*
 * A billing demo that adds nothing to the disabled-feature demo base.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class BillingDemo : NPDisabledFeatureDemo
	{
	}
}
