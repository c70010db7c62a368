/// <summary>
/// Runs a boss's states: the global state and then the current state every SMUpdate. Every state
/// it is handed gets Target set to the owner before it is entered.
/// </summary>
public class StateMachine<entity_type>
{
    private entity_type m_Owner;
    private State<entity_type> m_CurrentState;
    private State<entity_type> m_PreviousState;
    private State<entity_type> m_GlobalState;

    public StateMachine(entity_type owner)
    {
        m_Owner = owner;
    }

    public void SetCurrentState(State<entity_type> state)
    {
        m_CurrentState = state;
        m_CurrentState.Target = m_Owner;
        m_CurrentState.Enter(m_Owner);
    }

    public void SetGlobalState(State<entity_type> state)
    {
        m_GlobalState = state;
        m_GlobalState.Target = m_Owner;
    }

    public void SMUpdate()
    {
        if (m_GlobalState != null)
        {
            m_GlobalState.Execute(m_Owner);
        }
        if (m_CurrentState != null)
        {
            m_CurrentState.Execute(m_Owner);
        }
    }

    /// <summary>
    /// Switches at once, also when called from inside a state's Execute: the old state's Exit runs,
    /// it becomes the previous state, and the new state's Enter runs.
    /// </summary>
    public void ChangeState(State<entity_type> newState)
    {
        m_PreviousState = m_CurrentState;
        if (m_CurrentState != null)
        {
            m_CurrentState.Exit(m_Owner);
        }
        m_CurrentState = newState;
        m_CurrentState.Target = m_Owner;
        m_CurrentState.Enter(m_Owner);
    }

    public State<entity_type> GetCurrentState()
    {
        return m_CurrentState;
    }

    public State<entity_type> GetPreviousState()
    {
        return m_PreviousState;
    }
}
