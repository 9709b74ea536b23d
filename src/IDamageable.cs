/// <summary>
/// Anything that enemies, bullets and retrieval bots can hurt.
/// </summary>
public interface IDamageable
{
    void TakeDamage(float damage);
}
