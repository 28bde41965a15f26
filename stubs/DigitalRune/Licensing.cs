// Stand-in for DigitalRune.Licensing (DigitalRune Engine): records the serial numbers it is given and checks nothing.
using System.Collections.Generic;

namespace DigitalRune
{
  public static class Licensing
  {
    private static readonly List<string> _serialNumbers = new List<string>();

    public static void AddSerialNumber(string serialNumber)
    {
      _serialNumbers.Add(serialNumber);
    }
  }
}
