/*
 * Gives fixed uint codes to named kinds. Every code fits in three bytes. Members are listed in
 * ascending order of their lowest byte, then their middle byte, then their highest byte. No two
 * members share a code, so each name maps to one value and back. A new member keeps this order if
 * it is placed where its bytes fall.
 */
namespace ElmeTro
{
    /// <summary>
    /// With uint as the base type, a uint read elsewhere can be cast straight to ClassID. A code
    /// that matches no member still casts without error, but Enum.IsDefined returns false for it
    /// and ToString gives the number instead of a name.
    /// </summary>
    public enum ClassID : uint
    {
        /// <summary>
        /// This has the smallest lowest byte and middle byte in the list, so it comes first. It
        /// shares lowest byte 0x30 with the next four members.
        /// </summary>
        QpdHeader = 0x303030, 

        /// <summary>
        /// Manufacturer group content
        /// </summary>
        qpdManufacturer = 0x464D30, 

        /// <summary>
        /// Product classification group
        /// </summary>
        qpdProductGroup = 0x475030, 

        /// <summary>
        /// Property value definition
        /// </summary>
        qpdPropertyValueDef = 0x565030, 

        /// <summary>
        /// Standard text group
        /// </summary>
        StandardText = 0x545330, 

        /// <summary>
        /// Switchboard type
        /// </summary>
        eSwitchboardType = 0x353031, 
        /// <summary>
        /// eSwitchboardType and the members from here to eOtherType share lowest byte 0x31. They
        /// are ordered by their middle byte.
        /// </summary>
        eLuminaireType = 0x303131, 
        eSocketType = 0x303231, 
        eSwitchType = 0x303331, 
        eBoxType = 0x303431, 
        eHeaterType = 0x303531, 
        eEquipmentType = 0x303631, 
        eOtherType = 0x303931, 
        /// <summary>
        /// From here to tOtherType the lowest byte is 0x33. tAudioVideoType and tFireType follow
        /// the members whose middle byte they share, because their highest byte, 0x35, is larger.
        /// </summary>
        tMainUnitType = 0x353033, 
        tSocketType = 0x303233, 
        tSignalType = 0x303333, 
        tSubUnitType = 0x303433, 
        tSecurityType = 0x303533, 
        tAudioVideoType = 0x353533, 
        tTeleDataType = 0x303633, 
        tFireType = 0x353633, 
        tAutomationType = 0x303733, 
        tSubstationType = 0x313733, 
        tControllerType = 0x323733, 
        tProbeType = 0x333733, 
        tActuatorType = 0x343733, 
        tOtherType = 0x303933, 
        /// <summary>
        /// From here to dOtherComponentType the lowest byte is 0x41.
        /// </summary>
        absorptionMaterial = 0x4D4241, 
        dCleaningCoverType = 0x434341, 
        dExtractType = 0x444541, 
        dExhaustType = 0x584541, 
        dFanType = 0x414641, 
        dFlowDamperType = 0x444641, 
        dOutdoorType = 0x444F41, 
        dOutdoorGrilleType = 0x474F41, 
        dPlenumType = 0x445041, 
        dSupplyType = 0x445341, 
        dTransferGrilleType = 0x475441, 
        dFireDamperType = 0x465841, 
        dSilencerType = 0x535841, 
        dOtherComponentType = 0x575841, 
        /// <summary>
        /// The 0x42 group runs from here to dOtherPartType. It holds entries with differing names,
        /// placed by value rather than by name.
        /// </summary>
        de15Type = 0x314242, 
        de30Type = 0x334242, 
        de45Type = 0x344242, 
        de60Type = 0x364242, 
        de90Type = 0x394242, 
        dElbowType = 0x5F4242, 
        dDuctType = 0x5F4442, 
        dDuctFlangePartType = 0x504642, 
        dJointType = 0x5F4A42, 
        dManifoldType = 0x464D42, 
        dOutletType = 0x5F4F42, 
        dPlugType = 0x5F5042, 
        /// <summary>
        /// BomReportTemplate sits here because of its bytes. Its middle byte 0x52 equals that of
        /// dReductionType, and its highest byte 0x54 is smaller than 0x5F.
        /// </summary>
        BomReportTemplate = 0x545242, 
        dReductionType = 0x5F5242, 
        dSpartType = 0x5F5342, 
        dTbranchType = 0x5F5442, 
        dXbranchType = 0x5F5842, 
        dYbranchType = 0x5F5942, 
        dOtherPartType = 0x575A42, 
        CoolingBeamType = 0x424343, 
        FancoilUnitType = 0x434643, 
        cableTraySeries = 0x535343, 
        cableTrayBendType = 0x425443, 
        cableTrayJointType = 0x4A5443, 
        cableTrayReducerType = 0x525443, 
        cableTraySegmentType = 0x535443, 
        cableTrayTBranchType = 0x545443, 
        cableTrayXBranchType = 0x585443, 
        ductDimMethod = 0x444D44, 
        heatDimMethod = 0x484D44, 
        sprinklerDimMethod = 0x504D44, 
        waterDimMethod = 0x574D44, 
        ductFlangeSeries = 0x445346, 
        pipeFlangeSeries = 0x505346, 
        sewerFlangeSeries = 0x535346, 
        /// <summary>
        /// This group, with lowest byte 0x48, includes dPumpType in spite of its prefix. It is
        /// ordered by middle byte 0x47 up to 0x58.
        /// </summary>
        hGasComponent = 0x434748, 
        hGasDevice = 0x534748, 
        hRadiatorType = 0x524848, 
        hManifoldType = 0x464D48, 
        dPumpType = 0x555048, 
        hSubstationType = 0x535348, 
        hRadiatorValveType = 0x525648, 
        hStopValveType = 0x535648, 
        hZoneValveType = 0x5A5648, 
        hOtherValveType = 0x5F5648, 
        hOtherDeviceType = 0x445848, 
        hOtherComponentType = 0x575848, 
        InsulationSerie = 0x535349, 
        InsulationType = 0x5F5349, 
        LiquidType = 0x54514C, 
        DuctSerie = 0x53414D, 
        TubeSerie = 0x53484D, 
        TubeSerieSize = 0x5A484D, 
        SewerSerie = 0x53534D, 
        SewerSerieSize = 0x5A534D, 
        ObjectIdFormat = 0x46494F, 
        OtherPartType = 0x50544F, 
        hPipeElbowType = 0x5F4250, 
        hPipeType = 0x5F4450, 
        hPipeFlangePartType = 0x504650, 
        hPipeJointType = 0x5F4A50, 
        hPipeOutletType = 0x5F4F50, 
        hPipePlugType = 0x5F5050, 
        hPipeReductionType = 0x5F5250, 
        /// <summary>
        /// PovSettings falls between hPipeReductionType and hPipeTBranchType because its middle
        /// byte is 0x53.
        /// </summary>
        PovSettings = 0x455350, 
        hPipeTBranchType = 0x5F5450, 
        hPipeXBranchType = 0x5F5850, 
        xQModel = 0x444D51, 
        riGeneralData_r = 0x5F4752, 
        riTemplate_r = 0x5F4952, 
        /// <summary>
        /// This is the largest group, with lowest byte 0x53, running through waterSystem.
        /// </summary>
        x2DSymbol = 0x443253, 
        SewerBendType = 0x5F4253, 
        SewerPipeType = 0x5F4453, 
        SewerFlangePartType = 0x504653, 
        sSewerDeviceType = 0x574653, 
        SewerJointType = 0x5F4A53, 
        sOtherSewerDeviceType = 0x574F53, 
        SewerOutletType = 0x5F4F53, 
        SewerPlugType = 0x5F5053, 
        SewerReductionType = 0x5F5253, 
        SewerTBranchType = 0x5F5453, 
        sOtherComponentType = 0x575853, 
        SewerXBranchType = 0x5F5853, 
        ductSystem = 0x445953, 
        electricalSystem = 0x455953, 
        heatSystem = 0x485953, 
        sprinklerSystem = 0x505953, 
        cableRouteSystem = 0x525953, 
        sewerSystem = 0x535953, 
        dataSystem = 0x545953, 
        waterSystem = 0x575953, 
        riTextGroupTemplate_r = 0x5F4754, 
        ExeClass = 0x584556, 
        InstallationCode = 0x434956, 
        IPClass = 0x504956, 
        wRadiatorType = 0x445257, 
        wSprinklerType = 0x505357, 
        wWaterDeviceType = 0x445757, 
        /// <summary>
        /// This member has the largest lowest byte, 0x58, so it ends the list and takes no trailing
        /// comma. Any member added after it needs a comma here.
        /// </summary>
        notConnectedPartType = 0x434E58 
    }
}
