/*
 * Maps a portable audio product type to a product-control layout made of an ordered list of tiles
 * (each a tile type with a number), an ordered list of link types and a list of card types. Each
 * layout is a private static expression-bodied property, so every read builds a new
 * ProductControlConfiguration with new lists, and several product types can share one property.
 * GetFromProductType is the only public member: it checks the given product type against factory
 * entries in a fixed if/else chain and returns the first matching layout, or Default when none
 * matches. No state is kept between calls, and calls need no particular order.
 */
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.SharedPortableAudio.Factories;
using PTypes = OneApp.Core.Models.ProductControl.ProductControlTileTypes;

namespace OneApp.Play.Providers.ProductControl;

/// <summary>
/// Product specific tile configurations
/// </summary>
public static class PlayProductControlConfigurations
{
    /// <summary>
    /// Fallback layout for any product type the chain does not match. Its card list is empty. Every
    /// other layout fills its cards argument by reading Default.Cards, and because this property is
    /// expression-bodied, each of those reads builds a whole new Default first. Presets appears
    /// only here and in EQ.
    /// </summary>
    private static ProductControlConfiguration Default => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Volume, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.Previous, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Presets,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: new List<Core.Models.ProductControl.ProductControlCardTypes>()
    );

    /// <summary>
    /// Returned only for the plain DE10. Compared with Default, the first tile is MusicControl
    /// instead of Volume, Presets is dropped and CheckIn is appended. EX_Calranex is this same
    /// layout with Fn inserted as the second link.
    /// </summary>
    private static ProductControlConfiguration EX => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.MusicControl, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.Previous, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer,
            Core.Models.ProductControl.ProductControlLinkTypes.CheckIn
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Returned for DE10_WFH_UC and DE10_WFH_MS. Compared with EX, the third tile is CallMute
    /// instead of Previous and the Speaker link is missing. That leaves three links and makes this
    /// the only layout in the class without Speaker.
    /// </summary>
    private static ProductControlConfiguration EX_WFH => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.MusicControl, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer,
            Core.Models.ProductControl.ProductControlLinkTypes.CheckIn
        },
        cards: Default.Cards
    );

    /// <summary>
    /// This is the only layout with the Fn link. It is shared by the two DE10_Calranex_950 entries
    /// and DE11, so a change here reaches all three.
    /// </summary>
    private static ProductControlConfiguration EX_Calranex => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.MusicControl, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.Previous, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Fn,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer,
            Core.Models.ProductControl.ProductControlLinkTypes.CheckIn
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Returned only for DE9. It has the same tiles as EX_WFH. Its five links tie with EX_Calranex
    /// for the longest list, and it is the only layout that pairs Presets with CheckIn.
    /// </summary>
    private static ProductControlConfiguration EQ => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.MusicControl, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Presets,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer,
            Core.Models.ProductControl.ProductControlLinkTypes.CheckIn
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Returned for TelveRoE8, TelveRoE8MKII and TelveRoE8MKIIMotion. Its tiles are identical to
    /// those of E8Gen3AndSport; the only difference is that this layout has no CheckIn link, so
    /// moving a model between the two changes just that link. These two are the only layouts with a
    /// Transparency tile.
    /// </summary>
    private static ProductControlConfiguration E8Gen1AndGen2 => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Transparency, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Used by TelveRoE8MKIII, TelveRoE8Sport and TelveRoE8SportRenrenor.
    /// </summary>
    private static ProductControlConfiguration E8Gen3AndSport => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Transparency, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer,
            Core.Models.ProductControl.ProductControlLinkTypes.CheckIn
        },
        cards: Default.Cards
    );

    /// <summary>
    /// This is shared by four entries: TelveRoH9, TelveRoH93Gen, TelveRoH9I and
    /// TelveRoH93GenNonGva. Any change here reaches all of them.
    /// </summary>
    private static ProductControlConfiguration H9 => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Volume, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Returned for TelveRoH8 and TelveRoH8I. Its tiles and links are identical to H9's, but it is
    /// a separate property, so editing H9 leaves these two models unchanged, and the reverse holds
    /// too.
    /// </summary>
    private static ProductControlConfiguration H8i => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Volume, 4),
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// This layout has only two tiles and no wide first tile. Eight entries share it, from
    /// TelveRoE6 through TelveRoEarset, making it the most widely shared layout.
    /// </summary>
    private static ProductControlConfiguration SimpleWithSingleBattery => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Returned for TelveRoP2 and TelveRoP2b. It has the two tiles of SimpleWithSingleBattery, with
    /// MultiRoom inserted as the second link.
    /// </summary>
    private static ProductControlConfiguration P2 => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.MultiRoom,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Returned only for TelveRoS3. Its tiles match the two StereoPair layouts (Play, then
    /// AutoMusicControl). ListeningPosition takes the second link slot, where
    /// StereoPairWithOneTouch has MultiRoom, and no other layout has that link.
    /// </summary>
    private static ProductControlConfiguration S3 => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.AutoMusicControl, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.ListeningPosition,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// The contents match SimpleWithSingleBattery, but only TelveRoE6Motion uses this layout.
    /// TelveRoE6 and TelveRoE6Sport use SimpleWithSingleBattery instead, so editing one leaves the
    /// other models unchanged.
    /// </summary>
    private static ProductControlConfiguration E6 => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.CallMute, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Used by TelveRoA2, TelveRoA2MKII, Beolit15 and Beolit20. These differ from the one-touch
    /// group only by the missing MultiRoom link.
    /// </summary>
    private static ProductControlConfiguration StereoPair => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.AutoMusicControl, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Used by TelveRoA1, Beolit17 and TelveRoP6.
    /// </summary>
    private static ProductControlConfiguration StereoPairWithOneTouch => new
    (
        tiles: new List<ProductControlTileConfiguration>
        {
            new ProductControlTileConfiguration(PTypes.Play, 2),
            new ProductControlTileConfiguration(PTypes.AutoMusicControl, 2)
        },
        links: new List<Core.Models.ProductControl.ProductControlLinkTypes>
        {
            Core.Models.ProductControl.ProductControlLinkTypes.ThreeDotMenu,
            Core.Models.ProductControl.ProductControlLinkTypes.MultiRoom,
            Core.Models.ProductControl.ProductControlLinkTypes.Speaker,
            Core.Models.ProductControl.ProductControlLinkTypes.Equalizer
        },
        cards: Default.Cards
    );

    /// <summary>
    /// Compares productType with entries of PortableAudioProductTypeFactory.All using ProductType's
    /// == and returns the layout of the first entry that matches; anything unmatched falls through
    /// to Default. Each call reads an expression-bodied property, so it returns a new configuration
    /// with new lists, and different calls never share list instances. Example: TelveRoH7 fails the
    /// first fifteen comparisons, matches the sixteenth and gets SimpleWithSingleBattery.
    /// </summary>
    public static ProductControlConfiguration GetFromProductType(ProductType productType)
    {
        // The three models that get StereoPairWithOneTouch come first. They are checked one by one
        // rather than combined, so each model can be moved to another layout by changing a single
        // return.
        if (productType == PortableAudioProductTypeFactory.All.TelveRoA1)
        {
            return StereoPairWithOneTouch;
        }
        else if (productType == PortableAudioProductTypeFactory.All.Beolit17)
        {
            return StereoPairWithOneTouch;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoP6)
        {
            return StereoPairWithOneTouch;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoA2)
        {
            // TelveRoA2, TelveRoA2MKII, Beolit15 and Beolit20 get StereoPair. It has the same
            // tiles as the three models above but no MultiRoom link.
            return StereoPair;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoA2MKII)
        {
            return StereoPair;
        }
        else if (productType == PortableAudioProductTypeFactory.All.Beolit15)
        {
            return StereoPair;
        }
        else if (productType == PortableAudioProductTypeFactory.All.Beolit20)
        {
            return StereoPair;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoP2)
        {
            // Both P2 variants get P2, which is SimpleWithSingleBattery's tile pair with a
            // MultiRoom link added.
            return P2;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoP2b)
        {
            return P2;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE6)
        {
            // First of the eight consecutive entries that share SimpleWithSingleBattery, running
            // through TelveRoEarset. TelveRoE6Motion sits much further down and gets E6 instead,
            // although the contents of the two layouts are identical.
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE6Sport)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH5)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH4)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH4MKII)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH4MKIINonGva)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH7)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoEarset)
        {
            return SimpleWithSingleBattery;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoS3)
        {
            // TelveRoS3 is the only entry that returns S3, so it is the only model with a
            // ListeningPosition link.
            return S3;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE8)
        {
            // The E8 family splits into two groups. The original, MKII and MKIIMotion get
            // E8Gen1AndGen2, and the next three entries get E8Gen3AndSport, which adds CheckIn.
            return E8Gen1AndGen2;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE8MKII)
        {
            return E8Gen1AndGen2;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE8MKIIMotion)
        {
            return E8Gen1AndGen2;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE8MKIII)
        {
            return E8Gen3AndSport;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE8SportRenrenor)
        {
            return E8Gen3AndSport;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE8Sport)
        {
            return E8Gen3AndSport;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE9)
        {
            // DE9 is the only entry that returns EQ, so it is the only model combining Presets and
            // CheckIn links with a MusicControl tile.
            return EQ;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE10)
        {
            // Only the plain DE10 returns EX. The WFH and Calranex variants have their own
            // layouts.
            return EX;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE10_WFH_UC)
        {
            // Both WFH variants share EX_WFH, which puts CallMute in place of Previous and has no
            // Speaker link.
            return EX_WFH;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE10_WFH_MS)
        {
            return EX_WFH;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE10_Calranex_950)
        {
            // Both 950 variants get EX_Calranex. DE11, at the end of the chain, also reaches it,
            // so there are three entries in total.
            return EX_Calranex;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE10_Calranex_950_MS)
        {
            return EX_Calranex;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH8)
        {
            // TelveRoH8 and TelveRoH8I return H8i rather than H9. They currently look the same as
            // the H9 group, but the two groups can be changed separately.
            return H8i;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH8I)
        {
            return H8i;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH9)
        {
            // First of the four consecutive entries returning H9, which has a Volume tile and no
            // CheckIn link.
            return H9;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH93Gen)
        {
            return H9;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH9I)
        {
            return H9;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoH93GenNonGva)
        {
            return H9;
        }
        else if (productType == PortableAudioProductTypeFactory.All.TelveRoE6Motion)
        {
            // TelveRoE6Motion is listed after the H9 group rather than beside TelveRoE6, and it
            // returns E6, the property that only this model uses.
            return E6;
        }
        else if (productType == PortableAudioProductTypeFactory.All.DE11)
        {
            // DE11 shares the EX_Calranex layout with the two DE10_Calranex_950 entries, even
            // though it is listed apart from them. Moving this branch elsewhere in the chain
            // changes nothing, provided no earlier factory entry compares equal to DE11.
            return EX_Calranex;
        }
        else
        {
            // Reached by any factory entry not listed in the chain above. Such a product gets a
            // fresh Default, with Volume, Play and Previous tiles and the Presets link, and no
            // CheckIn link.
            return Default;
        }
    }
}
