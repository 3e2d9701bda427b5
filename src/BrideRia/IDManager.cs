/*
 * Each type argument T keeps its own static counter, and its IDs start at 1.
 */
namespace BrideRia {
  public class IDManager<T> {
    private static int nextID = 0;

    public static int newID() {
      return ++nextID;
    }
  }
}
