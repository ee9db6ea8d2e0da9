/*
 * Declares one enum constant, MyAppId, with the fixed value 251.
 */
namespace ConsoleApp1
{
    enum AppID
    {
        MyAppId = 251
    }
}
