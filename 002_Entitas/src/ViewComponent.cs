/*
 * A Game-context component holding one Transform reference in value.
 */
using Entitas;
using UnityEngine;

[Game]
public class ViewComponent : IComponent
{
    public Transform value;
}
