using System;
using PlayFab.SharedModels;

namespace PlayFab.AuthenticationModels
{
    /// <summary>
    /// An entity is identified by the pair of Id and Type, not by Id alone.
    /// </summary>
    [Serializable]
    public class EntityKey
    {
        /// <summary>
        /// Unique ID of the entity.
        /// </summary>
        public string Id;
        /// <summary>
        /// Entity type. See https://api.playfab.com/docs/tutorials/entities/entitytypes
        /// </summary>
        public string Type;
    }

    /// <summary>
    /// Asks for a token for the given entity.
    /// </summary>
    [Serializable]
    public class GetEntityTokenRequest : PlayFabRequestCommon
    {
        /// <summary>
        /// The entity to perform this action on.
        /// </summary>
        public EntityKey Entity;
    }

    /// <summary>
    /// TokenExpiration is nullable, so a response that carries no expiration leaves it null.
    /// </summary>
    [Serializable]
    public class GetEntityTokenResponse : PlayFabResultCommon
    {
        /// <summary>
        /// The entity id and type.
        /// </summary>
        public EntityKey Entity;
        /// <summary>
        /// The token for this entity.
        /// </summary>
        public string EntityToken;
        /// <summary>
        /// The token expiration time for this entity.
        /// </summary>
        public DateTime? TokenExpiration;
    }

}
