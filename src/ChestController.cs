/*
 * Plays a chest's open and close animation and its optional particle effect through the Animator,
 * refusing to open while locked and ignoring repeated calls.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ChestController : MonoBehaviour {

    [Header("Cache")]
    [SerializeField] private ParticleSystem _particleSystem;
    
    private Animator _animator;
    private bool _isOpened;

    [Header("Settings")]
    [SerializeField] private bool _isLocked = true;

    public bool isLocked { get => _isLocked; set => _isLocked = value; }

    public bool isOpened => _isOpened;
    
    void Awake()
    { 
        _animator = GetComponent<Animator>();
    }

    public void Open()
    {
        if (_isOpened) return;
        
        // While locked, the chest only plays the shake trigger and stays closed, so a later Open
        // after unlocking still works.
        if (_isLocked) { _animator.SetTrigger("Shake"); return; }
        
        _animator.SetBool("isOpened", true);
        // The particle system is optional and is skipped when unassigned.
        if (_particleSystem != null) _particleSystem.Play();
        
        _isOpened = true;
    }

    public void Close()
    {
        if (!_isOpened) return;
        
        _animator.SetBool("isOpened", false);
        if (_particleSystem != null) _particleSystem.Stop();
        
        _isOpened = false;
    }
}
