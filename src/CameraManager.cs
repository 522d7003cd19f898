using System;
using UnityEngine;
using Cinemachine;

public class CameraManager : MonoSingleton<CameraManager>
{
    [Header("Required Components")]
    public CinemachineVirtualCamera VirtualCamera;

    /// <summary>
    /// Tweens the virtual camera to _position and its orthographic size to _zoom over _time
    /// seconds, then calls _onComplete if one is given.
    /// </summary>
    public void MoveCamera(float _time, LeanTweenType _moveEase, Vector3 _position, LeanTweenType _zoomEase, float _zoom, Action _onComplete = null)
    {
        LeanTween.move(VirtualCamera.gameObject, _position, _time).setEase(_moveEase);

        LeanTween.value(VirtualCamera.gameObject, VirtualCamera.m_Lens.OrthographicSize, _zoom, _time)
            .setOnUpdate((float _size) => { VirtualCamera.m_Lens.OrthographicSize = _size; })
            .setEase(_zoomEase)
            .setOnComplete(_onComplete);
    }
}
