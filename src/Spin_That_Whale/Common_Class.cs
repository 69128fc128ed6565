/*
 * Static holders let code reach page instances; Trivia's constructor registers itself here.
 */
using Forms;

namespace Spin_That_Whale
{
  class Common_Class
  {
    public static MainPage mainPage;
    public static about about;
    public static Trivia trivia;

    public Common_Class()
    {
    }
  }
}
