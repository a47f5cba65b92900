/*
 * One selectable sound-direction entry. The constructor stores the direction type, looks up a
 * localized display name from FeatureResources, and sets the selection flag. The name is resolved
 * only once, so assigning DirectionType later leaves Name unchanged.
 */
using OneApp.Core.Models.Enums;
using OneApp.Strings;

namespace OneApp.Core.Models.Product.Sound.Edge
{
    public class SoundDirectionItem
    {
        private string _name;
        private bool _isSelected;
        private EdgeSoundDirectionType _directionType;

        public SoundDirectionItem(EdgeSoundDirectionType directionType, bool selected = false)
        {
            DirectionType = directionType;
            Name = GetDirectionName(directionType);
            IsSelected = selected;
        }

        public EdgeSoundDirectionType DirectionType 
        { 
            get { return _directionType; } 
            set { _directionType = value; } 
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsSelected 
        { 
            get { return _isSelected; } 
            set { _isSelected = value;} 
        }

        private string GetDirectionName(EdgeSoundDirectionType directionType)
        {
            switch (directionType)
            {
                case EdgeSoundDirectionType.Left:
                    return FeatureResources.EdgeSetupSoundDirectionTypeLeft;
                case EdgeSoundDirectionType.Omni:
                    return FeatureResources.EdgeSetupSoundDirectionTypeOmni;
                case EdgeSoundDirectionType.Right:
                    return FeatureResources.EdgeSetupSoundDirectionTypeRight;
                // Any direction other than Left, Omni or Right gets an empty name instead of an
                // exception.
                default:
                    return string.Empty;
            }
        }
    }
}
