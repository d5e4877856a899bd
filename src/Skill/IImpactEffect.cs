/*
 * Contract for an effect that executes using a given skill deployer.
 */
namespace Skill
{
    public interface IImpactEffect
    {
        void Execute(SkillDeployer deployer);
    }
}
