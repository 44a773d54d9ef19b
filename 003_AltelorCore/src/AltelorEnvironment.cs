/*
 * Names the two environments, production and test.
 */
namespace Altelor.Core
{
  public enum AltelorEnvironment
  {
    Production,
    Test
  }
}
