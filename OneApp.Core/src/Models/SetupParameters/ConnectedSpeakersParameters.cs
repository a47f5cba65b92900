/*
 * Tracks which speaker channels are connected during setup, keyed by channel Id, and queues WiSA
 * changes to apply afterwards. CreateInitialListOfOutputs replaces the channel map with the online
 * outputs. The Add and Remove methods and IdentifyWisaProductsToRemove then change that same map.
 * The Get methods read it back sorted and filtered by output type. IdentifyWisaProductsToRemove
 * and IdentifyMozartSpeakersToWisaConnect fill the pending lists. Those lists only grow, so
 * GetMozartSpeakersToConnect should be called after the connected WiSA channels are final: it
 * drops any speaker that already has a connected channel.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.Product.Output;

namespace OneApp.Core.Models.SetupParameters
{
    public class ConnectedSpeakersParameters(List<OutputSpeaker> initialFoundSpeakers)
    {
        /// <summary>
        /// Channel Id to speaker. The map is replaced, not mutated, by CreateInitialListOfOutputs
        /// and ClearPowerLink, so every channel list obtained earlier keeps its old contents.
        /// </summary>
        private Dictionary<string, ConnectedSpeaker> _connectedChannels = new();
        private readonly List<string> _wisaIdsToRemove = [];
        private readonly List<(string, IProduct)> _mozartProductsToWisaConnect = [];
        private readonly List<OutputSpeaker> _mozartProductsToWisaDisable = [];

        public List<string> AllSupportedProducts { get; set; } = [];

        /// <summary>
        /// Built once from the constructor list: PowerLink outputs with a non-empty Type, mapped Id
        /// to Type. The Ids must be unique, since ToDictionary throws on a repeated key.
        /// </summary>
        public Dictionary<string, string> InitialPowerLinkSetupMap { get; } = initialFoundSpeakers.
            Where(x => x.OutputType == OutputType.PowerLink).Where(x => string.IsNullOrEmpty(x.Type) == false)
            .ToDictionary(x => x.Id!, x => x.Type!);

        /// <summary>
        /// Outputs that are not Online are skipped entirely. If two outputs share an Id, the first
        /// one kept wins.
        /// </summary>
        public void CreateInitialListOfOutputs(List<OutputSpeaker> outputs)
        {
            CreateInitialListOfSpeakerConnections(outputs.Where(x => x.Status == OutputStatus.Online).Select(x =>
            {
                var connectedSpeaker = new ConnectedSpeaker(x);

                // The serial number is copied only for WiSA and Speakerlink outputs; other types
                // leave it unset.
                if (x.OutputType == OutputType.Wisa || x.OutputType == OutputType.Speakerlink)
                {
                    connectedSpeaker.SerialNumber = x.SerialNumber;
                }

                return connectedSpeaker;
            }).ToList());
        }

        /// <summary>
        /// Existing Ids are kept, not overwritten, unlike AddProduct, which replaces the entry for
        /// a known Id.
        /// </summary>
        public void AddListOfProducts(List<ConnectedSpeaker> products)
        {
            PopulateDictionary(products, _connectedChannels);
        }

        /// <summary>
        /// Empties the whole map, so channels of every output type are dropped, not only PowerLink
        /// ones.
        /// </summary>
        public void ClearPowerLink()
        {
            _connectedChannels = new();
        }
        public void AddProduct(ConnectedSpeaker product)
        {
            if (_connectedChannels.ContainsKey(product.Id!))
            {
                _connectedChannels[product.Id!] = product;
                return;
            }

            _connectedChannels.Add(product.Id!, product);
        }

        public void RemoveProduct(ConnectedSpeaker product)
        {
            if (product == null)
            {
                return;
            }

            if (_connectedChannels.ContainsKey(product.Id!))
            {
                _connectedChannels.Remove(product.Id!);
            }
        }

        public List<OutputSpeaker> GetListOfMozartProductsToWisaDisable()
        {
            return _mozartProductsToWisaDisable;
        }

        /// <summary>
        /// Each Id is recorded once in the removal list, and entries with a null Id are skipped. A
        /// speaker is queued for WiSA disable only when its Id is still in the map, and that entry
        /// is then removed. Because of this, a repeated Id queues at most one disable.
        /// </summary>
        public void IdentifyWisaProductsToRemove(List<(string?, IProduct)> wisaIdsToRemove)
        {
            if (wisaIdsToRemove == null)
            {
                return;
            }

            foreach (var (id, product) in wisaIdsToRemove)
            {
                if (id == null)
                {
                    continue;
                }
                if (!_wisaIdsToRemove.Contains(id))
                {
                    _wisaIdsToRemove.Add(id);
                }

                if (_connectedChannels.ContainsKey(id))
                {
                    if (product is OutputSpeaker speaker)
                    {
                        _mozartProductsToWisaDisable.Add(speaker);
                    }

                    _connectedChannels.Remove(id);
                }
            }
        }

        /// <summary>
        /// Appends without checking for duplicates, so calling this twice with the same speaker
        /// queues it twice.
        /// </summary>
        public void IdentifyMozartSpeakersToWisaConnect(List<(string, IProduct)> products)
        {
            if (products == null)
            {
                return;
            }

            foreach (var (mozartSpeakerId, mozartSpeaker) in products)
            {
                _mozartProductsToWisaConnect.Add((mozartSpeakerId, mozartSpeaker));
            }
        }

        /// <summary>
        /// Example: pending speakers A and B with A already a connected WiSA channel returns only
        /// B. The pending list itself is left unchanged.
        /// </summary>
        public List<(string, IProduct)> GetMozartSpeakersToConnect()
        {
            var ids = GetConnectedWisaChannels().Select(x => x.Id).ToList();

            List<(string, IProduct)> speakersToConnect = [];
            foreach (var (mozartSpeakerId, mozartSpeaker) in _mozartProductsToWisaConnect)
            {
                if (!ids.Contains(mozartSpeakerId))
                {
                    speakersToConnect.Add((mozartSpeakerId, mozartSpeaker));
                }
            }

            return speakersToConnect;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller show up in later calls.
        /// </summary>
        public List<string> GetWisaIdsToRemove()
        {
            return _wisaIdsToRemove;
        }

        public List<ConnectedSpeaker> GetConnectedWisaChannels()
        {
            return GetConnectedChannels(OutputType.Wisa);
        }

        public List<ConnectedSpeaker> GetConnectedPowerLinkChannels()
        {
            return GetConnectedChannels(OutputType.PowerLink);
        }

        /// <summary>
        /// Returns the Speakerlink channels.
        /// </summary>
        public List<ConnectedSpeaker> GetDigitalPowerLinkChannels()
        {
            return GetConnectedChannels(OutputType.Speakerlink);
        }

        public List<ConnectedSpeaker> GetAllConnectedChannels()
        {
            return GetConnectedChannels();
        }

        public List<ConnectedSpeaker> GetAllConnectedProductsWithValidType()
        {
            return GetAllConnectedChannels().Where(x => string.IsNullOrEmpty(x.ProductType) == false).ToList();
        }

        /// <summary>
        /// Collapses PowerLink channels to unique three-character Id prefixes, in map enumeration
        /// order. Example: channels "ABC1" and "ABC2" yield the single entry "ABC".
        /// </summary>
        public List<string> GetPhysicalConnectedPowerLinkCables()
        {
            List<string> listOfPhysicalDevices = [];

            foreach (var channel in _connectedChannels.Where(x => x.Value.Output == OutputType.PowerLink))
            {
                var id = GetAdjustedId(channel.Value);
                if (!listOfPhysicalDevices.Contains(id))
                {
                    listOfPhysicalDevices.Add(id);
                }
            }

            return listOfPhysicalDevices;
        }

        private void CreateInitialListOfSpeakerConnections(List<ConnectedSpeaker> speaker)
        {
            var dictionary = new Dictionary<string, ConnectedSpeaker>();
            PopulateDictionary(speaker, dictionary);
            _connectedChannels = dictionary;
        }

        /// <summary>
        /// Keeps the first entry for each Id and skips later duplicates.
        /// </summary>
        private void PopulateDictionary(List<ConnectedSpeaker> connectedChannels,
            Dictionary<string, ConnectedSpeaker> dictionary)
        {
            foreach (var connected in connectedChannels)
            {
                if (!dictionary.ContainsKey(connected.Id!))
                {
                    dictionary.Add(connected.Id!, connected);
                }
            }
        }

        /// <summary>
        /// Copies the map values and orders them by ConnectedSpeaker's own comparison before
        /// filtering. A null type returns every channel.
        /// </summary>
        private List<ConnectedSpeaker> GetConnectedChannels(OutputType? type = null)
        {
            List<ConnectedSpeaker> connectedChannels = [];

            foreach (var channel in _connectedChannels)
            {
                connectedChannels.Add(channel.Value);
            }

            connectedChannels.Sort();

            return type != null ? connectedChannels.Where(x => x.Output == type).ToList() : connectedChannels;
        }

        /// <summary>
        /// Every Id must have at least three characters, or Substring throws.
        /// </summary>
        private string GetAdjustedId(ConnectedSpeaker product)
        {
            // This ensure that both power link sources go to the same device
            return product.Id!.Substring(0, 3);
        }
    }
}
