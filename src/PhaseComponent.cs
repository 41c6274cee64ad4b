/*
 * A base component that maps each ePhase to a virtual handler in phaseProc, so a caller can run
 * the current phase's handler by its index. Subclasses override the handlers they need.
 */
using UnityEngine;

/// <summary>
/// 
/// PhaseComponent < MonoBehaviour >
/// Comment : 
///     
/// </summary>
public class PhaseComponent : MonoBehaviour
{
    public enum ePhase
    {
        Create,
        Init,
        Process,
        Clear,
        Release,
        Connecting,
        MAX_COUNT_PHASE
    }

    public ePhase phase = ePhase.Create;
    public delegate void PhaseProc();
    /// <summary>
    /// It has one slot per phase, sized by MAX_COUNT_PHASE.
    /// </summary>
    public PhaseProc[] phaseProc = new PhaseProc[(int)ePhase.MAX_COUNT_PHASE];

    protected virtual void Awake()
    {
        // The delegates bind to virtual methods, so subclass overrides run. Subclasses that
        // override Awake must call base.Awake to fill this table.
        phaseProc[(int)ePhase.Create] = Create;
        phaseProc[(int)ePhase.Init] = Init;
        phaseProc[(int)ePhase.Process] = Process;
        phaseProc[(int)ePhase.Clear] = Clear;
        phaseProc[(int)ePhase.Release] = Release;
        phaseProc[(int)ePhase.Connecting] = Connecting;
    }



    public virtual void Create() { }
    public virtual void Init() { }
    public virtual void Process() { }
    public virtual void Clear() { }
    public virtual void Release() { }
    public virtual void Connecting() { }

    public virtual void Visible(bool flag)
    {
        NGUITools.SetActive(gameObject, flag);
    }

    public virtual void ReFresh()
    {


    }
}
