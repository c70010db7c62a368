/*
 * A generic base for finite-state-machine states over an owner type. Its Enter, Execute and Exit
 * hooks do nothing by default.
 */
using UnityEngine;

public class State<entity_type>
{
    /// <summary>
    /// The states shown use this field, not the entity parameter, to reach their owner.
    /// </summary>
    public entity_type Target;

    public virtual void Enter(entity_type entity)
    {}
    public virtual void Execute(entity_type entity)
    { }
    public virtual void Exit(entity_type entity)
    {}
}
