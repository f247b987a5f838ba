using UnityEngine;

/// <summary>
/// Advances the particle system by real time, so it keeps playing when Time.timeScale is zero.
/// </summary>
public class ParticaleAnimator : MonoBehaviour
{
    double lastTime;        // 입자 큐(많이 반복문으로)에는 지난 프레임과 지금 프레임 시간값을 비교했을 대 얼만큼 시간이 흘렀는지

    ParticleSystem particle;
    private void Awake()
    {
        particle = this.GetComponent<ParticleSystem>();
    }

    void Start()
    {
        lastTime    = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Call after a pause or reuse so the first step does not jump by the whole gap.
    /// </summary>
    public void Init()
    {
        lastTime    =   Time.realtimeSinceStartup;
    }

    void Update()
    {
        float deltaTime   = Time.realtimeSinceStartup - (float)lastTime;
        // Simulate with restart false adds deltaTime to the current state instead of starting
        // over.
        particle.Simulate(deltaTime, true, false);
        lastTime    = Time.realtimeSinceStartup;
    }
}
