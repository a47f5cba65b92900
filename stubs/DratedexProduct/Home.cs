// Stand-in for a Dratedex "BNR" product: the home service (RalvinexHome), its alarms (triggers).
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class Home
{
    public static void Map(WebApplication app, Product p)
    {
    }
}
