/*
 * Converts between the cloud layer's transfer objects and the core models for accounts, contacts,
 * registration, devices, linked products, dealers, feature flags, login tokens and support data.
 * Every method is a static extension named FromDto (transfer object to core model) or ToDto (core
 * model to transfer object), except three linked-product methods whose names pick the target
 * shape. The compiler picks an overload from the compile-time type of the receiver. Composite
 * conversions such as AccountAppDto or RegisteredDeviceDto call the smaller converters for each
 * nested object, so a change to a leaf mapping reaches every composite that uses it. The class has
 * no fields, and null handling differs per method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Cloud.DTO.Accounts;
using OneApp.Cloud.DTO.Accounts.Impersonation;
using OneApp.Cloud.DTO.Ixneren;
using OneApp.Cloud.DTO.Product;
using OneApp.Cloud.DTO.Support;
using OneApp.Cloud.Models.Account;
using OneApp.Cloud.Models.DTO.Accounts;
using OneApp.Cloud.Models.DTO.FeatureFlags;
using OneApp.Cloud.Models.DTO.Warranty;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Ixneren;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Device;
using OneApp.Core.Models.Product.Warrenty;
using DeviceInfo = OneApp.Core.Models.Product.Device.DeviceInfo;

namespace OneApp.Cloud.Extensions
{
    /// <summary>
    /// Static and internal, so these extensions are visible only inside this assembly and apply
    /// wherever this namespace is imported.
    /// </summary>
    internal static class AccountExtensions
    {
        /// <summary>
        /// Copies only the email address. A null dto throws NullReferenceException on the property
        /// read, because the receiver of an extension method is not checked for null.
        /// </summary>
        internal static ForgotEmail FromDto(this ForgotEmailDto forgotEmailDto)
        {
            return new ForgotEmail
            {
                Email = forgotEmailDto.Email
            };
        }

        /// <summary>
        /// Inverse of the mapping above and carries Email only, so a round trip from ForgotEmail to
        /// the dto and back keeps just that field.
        /// </summary>
        internal static ForgotEmailDto ToDto(this ForgotEmail forgotEmailDto)
        {
            return new ForgotEmailDto
            {
                Email = forgotEmailDto.Email
            };
        }

        /// <summary>
        /// EmailSent is copied as it is, so the caller reads the sent status straight from the
        /// transfer object.
        /// </summary>
        internal static ResetEmailResult FromDto(this ResetEmailResultDto resetEmailResultDto)
        {
            return new ResetEmailResult
            {
                Email = resetEmailResultDto.Email,
                EmailSent = resetEmailResultDto.EmailSent
            };
        }

        /// <summary>
        /// Wraps the nested event conversion. The inner ToDto reads fields of the event at once, so
        /// a null CustomerServiceEvent throws NullReferenceException here rather than producing a
        /// null property.
        /// </summary>
        internal static AccountControlFinalizationSummaryDto ToDto(this Core.Models.Impersonation.AccountControlFinalizationSummary obj)
        {
            return new AccountControlFinalizationSummaryDto
            {
                CustomerServiceEvent = obj.CustomerServiceEvent.ToDto()
            };
        }
        
        /// <summary>
        /// Products uses ?., so a null list stays null and an empty list becomes a new empty list.
        /// Each element goes through the CustomerServiceEventProduct overload, which the compiler
        /// picks for the method group ToDto from the element type.
        /// </summary>
        internal static CustomerServiceEventDto ToDto(this Core.Models.Impersonation.CustomerServiceEvent obj)
        {
            return new CustomerServiceEventDto
            {
                CompletionType = obj.CompletionType,
                InstallerComment = obj.InstallerComment,
                InstallerReference = obj.InstallerReference,
                Products = obj.Products?.Select(ToDto).ToList(),
                StoreId = obj.StoreId,
                StoreName = obj.StoreName
            };
        }
        
        /// <summary>
        /// Leaf mapping applied to each product by the event conversion above.
        /// </summary>
        internal static CustomerServiceEventProductDto ToDto(this Core.Models.Impersonation.CustomerServiceEventProduct obj)
        {
            return new CustomerServiceEventProductDto
            {
                ProductAction = obj.ProductAction,
                ProductComment = obj.ProductComment,
                SerialNumber = obj.SerialNumber
            };
        }
        
        /// <summary>
        /// Here the context travels inward, from transfer object to core model. A null
        /// CustomerServiceEventContext is kept as null through ?., unlike the summary mapping,
        /// which reads its nested event directly.
        /// </summary>
        internal static Core.Models.Impersonation.AccountControlFinalizationContext FromDto(this AccountControlFinalizationContextDto dto)
        {
            return new Core.Models.Impersonation.AccountControlFinalizationContext
            {
                AllowFinalizationReport = dto.AllowFinalizationReport,
                CustomerServiceEventContext = dto.CustomerServiceEventContext?.FromDto()
            };
        }
        
        /// <summary>
        /// Copies the customer, service-user, partner and store identifiers one for one; no value
        /// is checked or derived here.
        /// </summary>
        internal static Core.Models.Impersonation.CustomerServiceEventContext FromDto(this CustomerServiceEventContextDto dto)
        {
            return new Core.Models.Impersonation.CustomerServiceEventContext
            {
                CustomerEmail = dto.CustomerEmail,
                CustomerUserId = dto.CustomerUserId,
                PartnerId = dto.PartnerId,
                ServiceUserEmail = dto.ServiceUserEmail,
                ServiceUserId = dto.ServiceUserId,
                StoreId = dto.StoreId
            };
        }
        
        /// <summary>
        /// Core dealer types are built through constructors rather than initialisers, so argument
        /// order must match the constructor's parameter order. Two parameters of the same type
        /// would still compile if swapped.
        /// </summary>
        internal static PreferredDealer FromDto(this PreferredDealerDto dto)
        {
            return new PreferredDealer(
                dto.DealerId, 
                dto.DealerName,
                dto.IsUserSelected
                );
        }

        /// <summary>
        /// Dealer must be non-null, because the nested Dealer FromDto reads its fields at once and
        /// throws NullReferenceException otherwise. DistanceInMeters passes through unchanged.
        /// </summary>
        internal static NearestDealer FromDto(this NearestDealerDto dto)
        {
            return new NearestDealer(
                dto.Dealer.FromDto(),
                dto.DistanceInMeters
                );
        }

        /// <summary>
        /// Thirteen positional arguments must stay aligned with the Dealer constructor. Note the
        /// order State, ZipCode, Phone, City, and that adjacent parameters of the same type compile
        /// even when transposed.
        /// </summary>
        internal static Dealer FromDto(this DealerDto dto)
        {
            return new Dealer(
                dto.DealerId,
                dto.Name,
                dto.CountryCode,
                dto.CountryName,
                dto.Email,
                dto.Address,
                dto.State,
                dto.ZipCode,
                dto.Phone,
                dto.City,
                dto.Latitude,
                dto.Longitude,
                dto.IsB1Store
                );
        }

        /// <summary>
        /// Each element goes through the single-flag FromDto, and the result is a new List. A null
        /// sequence makes Select throw ArgumentNullException, while an empty one gives an empty
        /// list.
        /// </summary>
        internal static List<FeatureFlag> FromDto(this IEnumerable<FeatureFlagDto> featureFlagDtos)
        {
            return featureFlagDtos.Select(x => x.FromDto()).ToList();
        }

        /// <summary>
        /// LocalRules goes through the array overload, so a flag whose LocalRules is null throws
        /// ArgumentNullException from Select. An empty array yields an empty array.
        /// </summary>
        internal static FeatureFlag FromDto(this FeatureFlagDto featureFlagDto)
        {
            return new FeatureFlag
            {
                LocalRules = featureFlagDto.LocalRules.FromDto(),
                Metadata = featureFlagDto.Metadata,
                Name = featureFlagDto.Name,
                Result = featureFlagDto.Result
            };
        }

        /// <summary>
        /// Keeps element order, so rule order in the core model matches the transfer object.
        /// </summary>
        internal static FeatureFlagLocalRule[] FromDto(this FeatureFlagLocalRuleDto[] featureFlagLocalRuleDtos)
        {
            return featureFlagLocalRuleDtos.Select(x => x.FromDto()).ToArray();
        }

        /// <summary>
        /// Comparison and Type go through the enum switches below, which throw for any member they
        /// do not list. One such rule makes the whole flag list conversion fail. Value is passed
        /// through unconverted.
        /// </summary>
        internal static FeatureFlagLocalRule FromDto(this FeatureFlagLocalRuleDto featureFlagLocalRuleDto)
        {
            return new FeatureFlagLocalRule
            {
                Comparison = featureFlagLocalRuleDto.Comparison.FromDto(),
                Type = featureFlagLocalRuleDto.Type.FromDto(),
                Value = featureFlagLocalRuleDto.Value,
            };
        }

        /// <summary>
        /// Maps the four listed rule types by name. Any other value, such as an integer cast to the
        /// enum, skips every case and reaches the throw below.
        /// </summary>
        internal static FeatureFlagLocalRuleType FromDto(this FeatureFlagLocalRuleTypeDto featureFlagLocalRuleTypeDto)
        {
            switch (featureFlagLocalRuleTypeDto)
            {
                case FeatureFlagLocalRuleTypeDto.AppPlatform:
                    return FeatureFlagLocalRuleType.AppPlatform;
                case FeatureFlagLocalRuleTypeDto.AppVersion:
                    return FeatureFlagLocalRuleType.AppVersion;
                case FeatureFlagLocalRuleTypeDto.ProductType:
                    return FeatureFlagLocalRuleType.ProductType;
                case FeatureFlagLocalRuleTypeDto.ProductVersion:
                    return FeatureFlagLocalRuleType.ProductVersion;
            }

            // Unlike DeviceRelation, which falls back to Unknown, this mapping throws. The message
            // uses the value's ToString, which for an undefined integer is the number itself.
            throw new NotImplementedException("FeatureFlagLocalRuleTypeDto type not implemented: " + featureFlagLocalRuleTypeDto.ToString());
        }


        /// <summary>
        /// Same pattern as the rule type: Equal, GreaterThan, LessThan and NotEqual map by name,
        /// and anything else throws.
        /// </summary>
        internal static FeatureFlagLocalRuleComparison FromDto(this FeatureFlagLocalRuleComparisonDto featureFlagLocalRuleComparisonDto)
        {
            switch (featureFlagLocalRuleComparisonDto)
            {
                case FeatureFlagLocalRuleComparisonDto.Equal:
                    return FeatureFlagLocalRuleComparison.Equal;
                case FeatureFlagLocalRuleComparisonDto.GreaterThan:
                    return FeatureFlagLocalRuleComparison.GreaterThan;
                case FeatureFlagLocalRuleComparisonDto.LessThan:
                    return FeatureFlagLocalRuleComparison.LessThan;
                case FeatureFlagLocalRuleComparisonDto.NotEqual:
                    return FeatureFlagLocalRuleComparison.NotEqual;
            }

            throw new NotImplementedException("FeatureFlagLocalRuleComparisonDto type not implemented: " + featureFlagLocalRuleComparisonDto.ToString());
        }

        /// <summary>
        /// Copies Created, Email and Id. It is called from the AccountAppInfo conversion, where a
        /// null Account throws here.
        /// </summary>
        internal static AccountInfo FromDto(this AccountDto accountDto)
        {
            return new AccountInfo
            {
                Created = accountDto.Created,
                Email = accountDto.Email,
                Id = accountDto.Id
            };
        }

        /// <summary>
        /// Tolerates null. Because extension methods can be called on a null receiver, the
        /// AccountAppDto mapping passes its TermsAndPrivacy straight in and gets null back instead
        /// of an exception.
        /// </summary>
        internal static TermsAndPrivacy? FromDto(this TermsAndPrivacyDto? termsAndPrivacyDto)
        {
            if (termsAndPrivacyDto == null)
            {
                return null;
            }

            // The revisions and both UserShouldAccept flags are copied, not recomputed. Whether
            // acceptance is needed comes from the transfer object, not from comparing current and
            // latest accepted revisions.
            return new TermsAndPrivacy
            {
                CurrentPrivacyPolicyRevision = termsAndPrivacyDto.CurrentPrivacyPolicyRevision,
                CurrentTermsRevision = termsAndPrivacyDto.CurrentTermsRevision,
                LatestAcceptedPrivacyPolicyRevision = termsAndPrivacyDto.LatestAcceptedPrivacyPolicyRevision,
                LatestAcceptedTermsRevision = termsAndPrivacyDto.LatestAcceptedTermsRevision,
                UserShouldAcceptLatestPrivacyPolicy = termsAndPrivacyDto.UserShouldAcceptLatestPrivacyPolicy,
                UserShouldAcceptLatestTerms = termsAndPrivacyDto.UserShouldAcceptLatestTerms
            };
        }

        /// <summary>
        /// Builds the composite app view from six nested conversions. Account, Contact and Options
        /// go through mappings that read fields at once, so each must be non-null. TermsAndPrivacy
        /// and User tolerate null. FeatureFlags stays null through ?. and is mapped per element
        /// rather than through the collection overload.
        /// </summary>
        internal static AccountAppInfo FromDto(this AccountAppDto accountAppDto)
        {
            return new AccountAppInfo
            {
                Account = accountAppDto.Account.FromDto(),
                Contact = accountAppDto.Contact.FromDto(),
                FeatureFlags = accountAppDto.FeatureFlags?.Select(x => x.FromDto()).ToList(),
                Options = accountAppDto.Options.FromDto(),
                TermsAndPrivacy = accountAppDto.TermsAndPrivacy.FromDto(),
                User = accountAppDto.User.FromDto()
            };
        }

        /// <summary>
        /// Phone is always wrapped in a new MobilePhoneDto, even when the string is null. A
        /// ContactInfo with no phone therefore sends a phone object whose Number is null, not a
        /// missing phone object.
        /// </summary>
        internal static ContactDto ToDto(this ContactInfo contactInfo)
        {
            return new ContactDto()
            {
                Address1 = contactInfo.Address1,
                Address2 = contactInfo.Address2,
                Birthday = contactInfo.Birthday,
                City = contactInfo.City,
                CompanyName = contactInfo.CompanyName,
                CountryCode = contactInfo.CountryCode,
                Email = contactInfo.Email,
                FirstName = contactInfo.FirstName,
                Language = contactInfo.Language,
                LastName = contactInfo.LastName,
                Phone = new MobilePhoneDto { Number = contactInfo.Phone },
                Salutation = contactInfo.Salutation,
                Gender = contactInfo.Gender,
                State = contactInfo.State,
                ZipCode = contactInfo.ZipCode
            };
        }

        /// <summary>
        /// Reverse of ToDto: Phone is flattened to its Number, and ?. turns a missing phone object
        /// into null. Round trip: null becomes MobilePhoneDto with Number null, then null again, so
        /// the value survives both directions.
        /// </summary>
        internal static ContactInfo FromDto(this ContactDto contactInfo)
        {
            return new ContactInfo()
            {
                Address1 = contactInfo.Address1,
                Address2 = contactInfo.Address2,
                Birthday = contactInfo.Birthday,
                City = contactInfo.City,
                CompanyName = contactInfo.CompanyName,
                CountryCode = contactInfo.CountryCode,
                Email = contactInfo.Email,
                FirstName = contactInfo.FirstName,
                Language = contactInfo.Language,
                LastName = contactInfo.LastName,
                Phone = contactInfo.Phone?.Number,
                Salutation = contactInfo.Salutation,
                Gender = contactInfo.Gender,
                State = contactInfo.State,
                ZipCode = contactInfo.ZipCode,
            };
        }

        /// <summary>
        /// Returns null for a null device, so callers can map optional entries without a check.
        /// Nested DeviceCloudConfiguration and ExtendedWarrantyStatus go through their own
        /// mappings, which also return null for null input. A warranty status outside the three
        /// listed members also becomes null.
        /// </summary>
        internal static RegisteredDeviceInfo? FromDto(this RegisteredDeviceDto? registeredDeviceDto)
        {
            if (registeredDeviceDto == null)
            {
                return null;
            }
            return new RegisteredDeviceInfo
            {
                BleUuid = registeredDeviceDto.BleUuid,
                CoapPort = registeredDeviceDto.CoapPort,
                ColorMap = registeredDeviceDto.ColorMap,
                DeviceCloudConfiguration = registeredDeviceDto.DeviceCloudConfiguration?.FromDto(),
                ExtendedWarrantyStatus = registeredDeviceDto.ExtendedWarrantyStatus.FromDto(),
                FriendlyName = registeredDeviceDto.FriendlyName,
                HttpPort = registeredDeviceDto.HttpPort,
                ItemNumber = registeredDeviceDto.ItemNumber,
                JabberId = registeredDeviceDto.JabberId,
                LocalIp = registeredDeviceDto.LocalIp,
                MacAddress = registeredDeviceDto.MacAddress,
                PreviousSoftwareVersion = registeredDeviceDto.PreviousSoftwareVersion,
                ProxyLinkType = registeredDeviceDto.ProxyLinkType,
                SerialNumber = registeredDeviceDto.SerialNumber,
                ServiceName = registeredDeviceDto.ServiceName,
                SoftwareVersion = registeredDeviceDto.SoftwareVersion,
                Tags = registeredDeviceDto.Tags,
                TypeNumber = registeredDeviceDto.TypeNumber,
                BrandProtection = registeredDeviceDto.BrandProtection,
                ErrorCode = registeredDeviceDto.ErrorCode,
                IsReloved = registeredDeviceDto.IsReloved,
            };
        }

        /// <summary>
        /// Builds the outbound device shape; null input gives null. It carries fewer fields than
        /// the inbound RegisteredDeviceInfo mapping: BrandProtection, ErrorCode and IsReloved are
        /// not set.
        /// </summary>
        internal static DeviceDto? ToDto(this DeviceInfo deviceInfo)
        {
            if (deviceInfo is null)
            {
                return null;
            }
            return new DeviceDto
            {
                BleUuid = deviceInfo.BleUuid,
                CoapPort = deviceInfo.CoapPort,
                ColorMap = deviceInfo.ColorMap,
                DeviceCloudConfiguration = deviceInfo.DeviceCloudConfiguration.ToDto(),
                ExtendedWarrantyStatus = deviceInfo.ExtendedWarrantyStatus.ToDto(),
                FriendlyName = deviceInfo.FriendlyName,
                HttpPort = deviceInfo.HttpPort,
                ItemNumber = deviceInfo.ItemNumber,
                JabberId = deviceInfo.JabberId,
                LocalIp = deviceInfo.LocalIp,
                MacAddress = deviceInfo.MacAddress,
                PreviousSoftwareVersion = deviceInfo.PreviousSoftwareVersion,
                ProxyLinkType = deviceInfo.ProxyLinkType,
                SerialNumber = deviceInfo.SerialNumber,
                ServiceName = deviceInfo.ServiceName,
                SoftwareVersion = deviceInfo.SoftwareVersion,
                Tags = deviceInfo.Tags,
                TypeNumber = deviceInfo.TypeNumber,
            };
        }

        /// <summary>
        /// Creation payload: TypeName and TypeId are renamed to ProductTypeName and ProductTypeId,
        /// and Id is not set.
        /// </summary>
        internal static PostLinkedProductDto ToPostLinkedProductDto(this LinkedProductInfo linkedProductInfo)
        {
            return new PostLinkedProductDto
            {
                ItemNumber = linkedProductInfo.ItemNumber,
                MacAddresses = linkedProductInfo.MacAddresses,
                SerialNumber = linkedProductInfo.SerialNumber,
                TypeNumber = linkedProductInfo.TypeNumber,
                ProductTypeName = linkedProductInfo.TypeName,
                ConnectionType = linkedProductInfo.ConnectionType,
                ProductTypeId = linkedProductInfo.TypeId
            };
        }

        /// <summary>
        /// Update payload: carries Id plus serial number, type number, item number and MAC
        /// addresses. Type name, type id and connection type are not included.
        /// </summary>
        internal static UpdatableLinkedProductDto ToUpdatableLinkedProductDto(this LinkedProductInfo linkedProductInfo)
        {
            return new UpdatableLinkedProductDto()
            {
                Id = linkedProductInfo.Id,
                ItemNumber = linkedProductInfo.ItemNumber,
                MacAddresses = linkedProductInfo.MacAddresses,
                SerialNumber = linkedProductInfo.SerialNumber,
                TypeNumber = linkedProductInfo.TypeNumber
            };
        }

        /// <summary>
        /// Copies the three option flags one for one. FromDto below is the exact inverse, so a
        /// round trip keeps all three.
        /// </summary>
        internal static AccountOptionsDto ToDto(this AccountOptions accountOptions)
        {
            return new AccountOptionsDto
            {
                AnalyticsEnabled = accountOptions.AnalyticsEnabled,
                DranoLorEnabled = accountOptions.DranoLorEnabled,
                ProactiveSupport = accountOptions.ProactiveSupport
            };
        }

        internal static AccountOptions FromDto(this AccountOptionsDto accountOptionsDto)
        {
            return new AccountOptions
            {
                AnalyticsEnabled = accountOptionsDto.AnalyticsEnabled,
                DranoLorEnabled = accountOptionsDto.DranoLorEnabled,
                ProactiveSupport = accountOptionsDto.ProactiveSupport
            };
        }

        /// <summary>
        /// Copies fifteen fields, including Password and PasswordRepeated as given; nothing here
        /// checks that they match. The dto's Birthyear is filled from the model's BirthYear.
        /// </summary>
        internal static RegistrationDto ToDto(this Registration registration)
        {
            return new RegistrationDto
            {
                Email = registration.Email,
                FirstName = registration.FirstName,
                LastName = registration.LastName,
                Password = registration.Password,
                PasswordRepeated = registration.PasswordRepeated,
                Language = registration.Language,
                CountryCode = registration.CountryCode,
                DateOfBirth = registration.DateOfBirth,
                Gender = registration.Gender,
                Birthyear = registration.BirthYear,
                OptInEmailMarketing = registration.OptInEmailMarketing,
                ProactiveSupport = registration.ProactiveSupport,
                FullName = registration.FullName,
                AcceptedMainlandChinaBelletroProcessingPolicy = registration.AcceptedMainlandChinaBelletroProcessingPolicy,
                AcceptedMainlandChinaOverseasTransferAndStoragePolicy = registration.AcceptedMainlandChinaOverseasTransferAndStoragePolicy,
            };
        }

        /// <summary>
        /// Field-for-field inverse of the ToDto above, including the Birthyear to BirthYear casing
        /// difference. A field added to only one direction is dropped in a round trip.
        /// </summary>
        internal static Registration FromDto(this RegistrationDto registrationDto)
        {
            return new Registration
            {
                Email = registrationDto.Email,
                FirstName = registrationDto.FirstName,
                LastName = registrationDto.LastName,
                Password = registrationDto.Password,
                PasswordRepeated = registrationDto.PasswordRepeated,
                Language = registrationDto.Language,
                CountryCode = registrationDto.CountryCode,
                DateOfBirth = registrationDto.DateOfBirth,
                Gender = registrationDto.Gender,
                BirthYear = registrationDto.Birthyear,
                OptInEmailMarketing = registrationDto.OptInEmailMarketing,
                ProactiveSupport = registrationDto.ProactiveSupport,
                FullName = registrationDto.FullName,
                AcceptedMainlandChinaBelletroProcessingPolicy = registrationDto.AcceptedMainlandChinaBelletroProcessingPolicy,
                AcceptedMainlandChinaOverseasTransferAndStoragePolicy = registrationDto.AcceptedMainlandChinaOverseasTransferAndStoragePolicy
            };
        }

        internal static RegistrationResponseDto ToDto(this RegistrationResponse registration)
        {
            return new RegistrationResponseDto
            {
                UserId = registration.UserId,
                IsActivationRequired = registration?.IsActivationRequired
            };
        }

        /// <summary>
        /// The null-conditional reads let a null dto produce a response whose UserId and
        /// IsActivationRequired are both null, instead of throwing.
        /// </summary>
        internal static RegistrationResponse FromDto(this RegistrationResponseDto registrationDto)
        {
            return new RegistrationResponse()
            {
                UserId = registrationDto?.UserId,
                IsActivationRequired = registrationDto?.IsActivationRequired,
            };
        }

        /// <summary>
        /// Accepts a null user. Id, Email, IdentityProvider and SocialLogins then fall back to
        /// null, and both flags fall back to false.
        /// </summary>
        internal static UserInfo FromDto(this UserDto user)
        {
            return new UserInfo
            {
                Id = user?.Id,
                Email = user?.Email,
                HasPassword = user?.HasPassword ?? false,
                IdentityProvider = user?.IdentityProvider,
                IsVerified = user?.IsVerified ?? false,
                UnconfirmedEmail = string.IsNullOrEmpty(user?.UnconfirmedEmail) ? string.Empty : user.UnconfirmedEmail,
                SocialLogins = user?.SocialLogins
            };
        }

        /// <summary>
        /// Null in gives null out. Secondaries is assigned directly, while ProductImages goes
        /// through its own mapping, which returns null for null.
        /// </summary>
        internal static DeviceCloudConfigurationDto? ToDto(this DeviceCloudConfiguration? config)
        {
            if (config is null)
            {
                return null;
            }

            return new DeviceCloudConfigurationDto
            {
                Channel = config.Channel,
                HideInAppList = config.HideInAppList,
                IsClassicsAdapterConnected = config.IsClassicsAdapterConnected,
                Primary = config.Primary,
                Role = config.Role,
                Secondaries = config.Secondaries,
                ProductImages = config.ProductImages.ToDto()
            };
        }

        /// <summary>
        /// Mirror of the ToDto above, with the same null rule for the configuration and its
        /// ProductImages.
        /// </summary>
        internal static DeviceCloudConfiguration? FromDto(this DeviceCloudConfigurationDto? config)
        {
            if (config is null)
            {
                return null;
            }

            return new DeviceCloudConfiguration
            {
                Channel = config.Channel,
                HideInAppList = config.HideInAppList,
                IsClassicsAdapterConnected = config.IsClassicsAdapterConnected,
                Primary = config.Primary,
                Role = config.Role,
                Secondaries = config.Secondaries,
                ProductImages = config.ProductImages.FromDto()
            };
        }

        /// <summary>
        /// Returns null for null images, so a configuration without images maps without an
        /// exception.
        /// </summary>
        internal static ProductImagesDto? ToDto(this ProductImages productImages)
        {
            if (productImages is null)
            {
                return null;
            }

            return new ProductImagesDto
            {
                PrimaryAsset = productImages.PrimaryAsset,
                SecondaryAsset = productImages.SecondaryAsset,
                UseShapeImage = productImages.UseShapeImage
            };
        }

        internal static ProductImages? FromDto(this ProductImagesDto? productImages)
        {
            if (productImages is null)
            {
                return null;
            }
            return new ProductImages
            {
                PrimaryAsset = productImages.PrimaryAsset,
                SecondaryAsset = productImages.SecondaryAsset,
                UseShapeImage = productImages.UseShapeImage,
            };
        }

        /// <summary>
        /// Switch expression with a discard arm: User and Owner map by name. Unknown, or any other
        /// value such as an integer cast to the enum, becomes Unknown, so this never throws.
        /// </summary>
        internal static DeviceRelation FromDto(this DeviceRelationDto dto)
        {
            return dto switch
            {
                DeviceRelationDto.User => DeviceRelation.User,
                DeviceRelationDto.Owner => DeviceRelation.Owner,
                DeviceRelationDto.Unknown => DeviceRelation.Unknown,
                _ => DeviceRelation.Unknown
            };
        }

        /// <summary>
        /// Same fallback in the outbound direction; the parameter is a core DeviceRelation despite
        /// its name.
        /// </summary>
        internal static DeviceRelationDto ToDto(this DeviceRelation dto)
        {
            return dto switch
            {
                DeviceRelation.User => DeviceRelationDto.User,
                DeviceRelation.Owner => DeviceRelationDto.Owner,
                DeviceRelation.Unknown => DeviceRelationDto.Unknown,
                _ => DeviceRelationDto.Unknown
            };
        }

        /// <summary>
        /// None, Pending and Active map by name. An integer cast to the enum that matches no listed
        /// member falls out of the if block to the same null return as a null input.
        /// </summary>
        internal static ExtendedWarrantyStatus? FromDto(this ExtendedWarrantyStatusDto? dto)
        {
            if (dto.HasValue)
            {
                switch (dto.Value)
                {
                    case ExtendedWarrantyStatusDto.None:
                        {
                            return ExtendedWarrantyStatus.None;
                        }
                    case ExtendedWarrantyStatusDto.Pending:
                        {
                            return ExtendedWarrantyStatus.Pending;
                        }
                    case ExtendedWarrantyStatusDto.Active:
                        {
                            return ExtendedWarrantyStatus.Active;
                        }
                }
            }

            // A null input and an unlisted value share this exit, so callers cannot tell the two
            // apart.
            return null;
        }

        /// <summary>
        /// Outbound mirror with the same rules: null or an unlisted value gives null.
        /// </summary>
        internal static ExtendedWarrantyStatusDto? ToDto(this ExtendedWarrantyStatus? dto)
        {
            if (dto.HasValue)
            {
                switch (dto.Value)
                {
                    case ExtendedWarrantyStatus.None:
                        {
                            return ExtendedWarrantyStatusDto.None;
                        }
                    case ExtendedWarrantyStatus.Pending:
                        {
                            return ExtendedWarrantyStatusDto.Pending;
                        }
                    case ExtendedWarrantyStatus.Active:
                        {
                            return ExtendedWarrantyStatusDto.Active;
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// Unknown, Theft and NonAuthentic map by name, and null or any other value returns null.
        /// This differs from DeviceRelation, where unlisted values become Unknown.
        /// </summary>
        internal static BrandProtectionEnum? FromDto(this BrandProtectionEnumDto? dto)
        {
            if (dto.HasValue)
            {
                switch (dto.Value)
                {
                    case BrandProtectionEnumDto.Unknown:
                        {
                            return BrandProtectionEnum.Unknown;
                        }
                    case BrandProtectionEnumDto.Theft:
                        {
                            return BrandProtectionEnum.Theft;
                        }
                    case BrandProtectionEnumDto.NonAuthentic:
                        {
                            return BrandProtectionEnum.NonAuthentic;
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// Outbound mirror of the brand protection mapping, with the same null result for null or
        /// unlisted values.
        /// </summary>
        internal static BrandProtectionEnumDto? ToDto(this BrandProtectionEnum? dto)
        {
            if (dto.HasValue)
            {
                switch (dto.Value)
                {
                    case BrandProtectionEnum.Unknown:
                        {
                            return BrandProtectionEnumDto.Unknown;
                        }
                    case BrandProtectionEnum.Theft:
                        {
                            return BrandProtectionEnumDto.Theft;
                        }
                    case BrandProtectionEnum.NonAuthentic:
                        {
                            return BrandProtectionEnumDto.NonAuthentic;
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the core linked product from the read model. TypeName and TypeId are left unset,
        /// so a product converted here and then sent through ToPostLinkedProductDto carries
        /// whatever those properties hold by default.
        /// </summary>
        internal static LinkedProductInfo CreateLinkedProductInfo(this LinkedProductDto linkedProductDto)
        {
            return new LinkedProductInfo
            {
                Id = linkedProductDto.Id,
                SerialNumber = linkedProductDto.SerialNumber,
                TypeNumber = linkedProductDto.TypeNumber,
                ItemNumber = linkedProductDto.ItemNumber,
                MacAddresses = linkedProductDto.MacAddresses,
                ConnectionType = linkedProductDto.ConnectionType
            };
        }

        /// <summary>
        /// Copies the token and its timing fields as given; no expiry is computed here.
        /// </summary>
        internal static LoginAccessToken FromDto(this LoginAccessTokenResultDto dto)
        {
            return new LoginAccessToken
            {
                AccessToken = dto.AccessToken,
                ExpiresTime = dto.ExpiresTime,
                SessionCreatedAt = dto.SessionCreatedAt,
            };
        }

        /// <summary>
        /// Copies the label, pin code, both validity times, last login use and purpose one for one.
        /// </summary>
        internal static AccountAccess FromDto(this AccountAccessDto accountAccessDto)
        {
            return new AccountAccess
            {
                Label = accountAccessDto.Label,
                PinCode = accountAccessDto.PinCode,
                PinCodeValidTo = accountAccessDto.PinCodeValidTo,
                ValidTo = accountAccessDto.ValidTo,
                LastUsedForLogin = accountAccessDto.LastUsedForLogin,
                Purpose = accountAccessDto.Purpose,
            };
        }

        internal static CenterCode FromDto(this CenterCodeDto centerCodeDto)
        {
            return new CenterCode()
            {
                Id = centerCodeDto.Id,
                Key = centerCodeDto.Key,
                Description = centerCodeDto.Description,
                Status = centerCodeDto.Status,
                Url = centerCodeDto.Url
            };
        }

        /// <summary>
        /// The contact, billing and shipping details are assigned directly rather than converted,
        /// and the marketing opt-in is copied alongside them.
        /// </summary>
        internal static IxnerenActivate FromDto(this IxnerenActivateDto ixnerenActivateDto)
        {
            return new IxnerenActivate
            {
                ContactDetails = ixnerenActivateDto.ContactDetails,
                BillingInfo = ixnerenActivateDto.BillingInfo,
                MarketingOptIn = ixnerenActivateDto.MarketingOptIn,
                ShippingInfo = ixnerenActivateDto.ShippingInfo
            };
        }

        /// <summary>
        /// IsActivated, IsPending and ActivationFailureReason are copied independently; this
        /// mapping enforces no relation between them.
        /// </summary>
        internal static IxnerenActivateResult FromDto(this IxnerenActivateResultDto ixnerenActivateResultDto)
        {
            return new IxnerenActivateResult
            {
                SerialNumber = ixnerenActivateResultDto.SerialNumber,
                ActivationFailureReason = ixnerenActivateResultDto.ActivationFailureReason,
                IsActivated = ixnerenActivateResultDto.IsActivated,
                IsPending = ixnerenActivateResultDto.IsPending
            };
        }
    
        /// <summary>
        /// Tokens and any ErrorCode and ErrorMessage arrive in one object, and nothing here throws
        /// on an error reply, so callers must inspect the error fields themselves.
        /// </summary>
        internal static WeChatAuthenticationResponse FromDto(this WeChatAuthenticationResponseDto dto)
        {
            return new WeChatAuthenticationResponse
            {
                AccessToken = dto.AccessToken,
                RefreshToken = dto.RefreshToken,
                ExpiresIn = dto.ExpiresIn,
                Scope = dto.Scope,
                OpenId = dto.OpenId,
                ErrorCode = dto.ErrorCode,
                ErrorMessage = dto.ErrorMessage,
                UnionId = dto.UnionId
            };
        }
    }
}
