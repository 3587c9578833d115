/*
 * A contract with a single parameterless Click method.
 */
namespace Assets.Scripts.Interfaces
{
    public interface IClickable
    {
        void Click();
    }
}
